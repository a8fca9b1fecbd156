/*
 * Holds references to a background sprite, a name text and a sprite, plus a building flag.
 */
using UnityEngine;
using DG.Tweening;
public class BuildingColl : MonoBehaviour
{
    public SpriteRenderer BG;
    public TextMesh Name;
    public SpriteRenderer Sprite;
    void Awake()
    {
        
    }
    public void SetView()
    {

    }
    public bool IsBuilding = true;
}

using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Carries no data or logic of its own.
/// </summary>
public class PingpaiItem : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

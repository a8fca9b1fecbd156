/*
 * Plays a 10-second light sweep. The main light rotates while a needle image turns once, and then
 * the night light replaces the main light.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Guangzhaomoni : MonoBehaviour
{
    public Light mainLight;
    public GameObject nightLight;
    public Image imgZhen;//指针
    public void Start()
    {
        MoniRizhao();
        // LocalAxisAdd adds a full −360° turn. A target-angle mode would see 0° and −360° as the
        // same angle.
        imgZhen.transform.DOLocalRotate(new Vector3(0, 0, -360), 10, RotateMode.LocalAxisAdd);
    }
    public void MoniRizhao() 
    {
        nightLight.SetActive(false);
        mainLight.gameObject.SetActive(true);
        // The OnComplete callback runs only if the tween finishes, so a killed tween leaves the
        // main light on.
        mainLight.transform.DOLocalRotate(new Vector3(180, -30, 0), 10, RotateMode.Fast).OnComplete(() =>
        {
            nightLight.SetActive(true);
            mainLight.gameObject.SetActive(false);
        });
    }
}

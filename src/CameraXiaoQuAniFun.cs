/*
 * Returns control to the main camera: stops the Animator, tweens over one second to the main
 * camera's pose, then hides itself and sets PPPCameraControl.isAutoRotate.
 */
using DG.Tweening;
using UnityEngine;

public class CameraXiaoQuAniFun : MonoBehaviour
{
    public void EndEvent()
    {
        transform.DOKill();
        transform.GetComponent<Animator>().enabled = false;
        transform.DOMove(Camera.main.transform.position, 1);
        transform.GetComponent<Camera>().fieldOfView = Camera.main.fieldOfView;
        transform.DORotate(Camera.main.transform.rotation.eulerAngles, 1).OnComplete(()=> {
            gameObject.SetActive(false);
            Camera.main.GetComponent<PPPCameraControl>().isAutoRotate = true;
        });
    }
}

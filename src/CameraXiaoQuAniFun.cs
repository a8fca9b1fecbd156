using DG.Tweening;
using UnityEngine;

public class CameraXiaoQuAniFun : MonoBehaviour
{
    public void EndEvent()
    {
        // Stops tweens and the Animator so neither overrides the one-second glide onto the main
        // camera's pose.
        transform.DOKill();
        transform.GetComponent<Animator>().enabled = false;
        transform.DOMove(UnityEngine.Camera.main.transform.position, 1);
        transform.GetComponent<Camera>().fieldOfView = UnityEngine.Camera.main.fieldOfView;
        transform.DORotate(UnityEngine.Camera.main.transform.rotation.eulerAngles, 1).OnComplete(()=> {
            gameObject.SetActive(false);
            UnityEngine.Camera.main.GetComponent<PPPCameraControl>().isAutoRotate = true;
        });
    }
}

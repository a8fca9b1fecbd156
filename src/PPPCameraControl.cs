/*
 * Orbit camera driven in Update. Each frame it applies optional constant yaw around the target,
 * then yaw and pitch from a left-button drag, then a scroll-wheel distance change, and finally a
 * clamp into bounds. setup records the pose at creation, and revert returns to it either instantly
 * or with a one-second DOTween move and rotation, during which input is ignored. target must be
 * set before Update runs, because its position is read every frame.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 环绕相机：挂在相机上，绕目标自动旋转，鼠标拖动环绕，滚轮缩放，限制在范围内，可复位。
/// </summary>
public class PPPCameraControl : MonoBehaviour
{
    /// <summary>
    /// 摄像机要看的物体
    /// </summary>
    public Transform target;
    /// <summary>
    /// World-space box that keepInside keeps the camera position within; the Center variant ignores
    /// it.
    /// </summary>
    public Bounds bounds;
    public float speed;//自动旋转，度每秒
    public float minDistance;
    public float maxDistance;
    public float minPitch;
    public float maxPitch = 85;//Create 不给上限时同 CameraControl
    public bool isAutoRotate;

    /// <summary>
    /// Pose recorded by setup, which revert returns to.
    /// </summary>
    Vector3 oldPosition;
    Quaternion oldRotation;
    bool isReverting;//复位动画中，不响应旋转和缩放

    public static PPPCameraControl Create(Camera camera, Transform target, Bounds bounds, float speed, float minDistance, float maxDistance, float minPitch, bool autoRotate)
    {
        PPPCameraControl control = PPP.addComponent<PPPCameraControl>(camera.gameObject);
        control.bounds = bounds;
        control.setup(target, speed, minDistance, maxDistance, minPitch, autoRotate);
        return control;
    }

    // Shared by both Create methods: the settings and the pose revert returns to.
    protected void setup(Transform target, float speed, float minDistance, float maxDistance, float minPitch, bool autoRotate)
    {
        this.target = target;
        this.speed = speed;
        this.minDistance = minDistance;
        this.maxDistance = maxDistance;
        this.minPitch = minPitch;
        isAutoRotate = autoRotate;
        oldPosition = transform.position;
        oldRotation = transform.rotation;
    }

    /// <summary>
    /// 复位：回到创建时的位置和朝向，animated 时用一秒动画过去
    /// </summary>
    public void revert(bool animated)
    {
        // Killing running tweens first stops an earlier revert from moving the camera against this
        // one.
        transform.DOKill();
        isReverting = animated;
        if (!animated)
        {
            transform.position = oldPosition;
            transform.rotation = oldRotation;
            return;
        }
        transform.DOMove(oldPosition, 1);
        transform.DORotate(oldRotation.eulerAngles, 1).OnComplete(() =>
        {
            // Euler angles only come close, so the recorded rotation is set at the end.
            transform.position = oldPosition;
            transform.rotation = oldRotation;
            isReverting = false;
        });
    }

    void Update()
    {
        if (isReverting)
        {
            return;
        }
        Vector3 center = target.position;
        if (isAutoRotate)
        {
            transform.RotateAround(center, Vector3.up, speed * Time.deltaTime);
        }
        if (Input.GetMouseButton(0))
        {
            // 5 degrees per mouse-axis unit, as CameraControl. Pitch stays within minPitch..maxPitch.
            transform.RotateAround(center, Vector3.up, Input.GetAxis("Mouse X") * 5);
            float x = transform.eulerAngles.x;
            // Euler x is in 0..360; mapping values above 180 to negatives turns 350 into -10, so a
            // negative minPitch can clamp it correctly.
            if (x > 180)
            {
                x -= 360;
            }
            float pitch = Mathf.Clamp(x - Input.GetAxis("Mouse Y") * 5, minPitch, maxPitch);
            // Rotating by the difference around the camera's right axis lands the pitch on the
            // clamped value.
            transform.RotateAround(center, transform.right, pitch - x);
        }
        float scroll = Input.GetAxis("Mouse ScrollWheel");
        if (scroll != 0)
        {
            // Scrolling up moves closer, a tenth of the distance per 0.1.
            Vector3 offset = transform.position - center;
            // At distance 20, a scroll of 0.1 gives 18 and a scroll of -0.1 gives 22, before
            // clamping to minDistance..maxDistance.
            float distance = Mathf.Clamp(offset.magnitude * (1 - scroll), minDistance, maxDistance);
            transform.position = center + offset.normalized * distance;
        }
        keepInside();
    }

    protected virtual void keepInside()
    {
        // ClosestPoint leaves a position inside the box unchanged and moves a position outside to
        // the nearest point on the box, which can change the orbit distance.
        transform.position = bounds.ClosestPoint(transform.position);
    }
}

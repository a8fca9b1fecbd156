/*
 * Orbits this transform around target each frame from mouse or touch input, ignoring input while
 * the pointer is over UI or an IMGUI control is active. Mouse drags and one-finger drags yaw
 * around world up and pitch around the local right axis, with the pitch corrected toward the 15–85
 * degree band. A two-finger gesture pans when both fingers move the same way, and moves along the
 * view direction when they spread or pinch, with local height clamped to 30–100. isSingleFinger
 * carries the previous frame's gesture, so a two-finger gesture that follows a one-finger frame
 * re-captures its baseline.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class CameraControl : MonoBehaviour
{
    /// <summary>
    /// 摄像机要看的物体
    /// </summary>
    public Transform target;
    Vector3 oldPosition;
    Quaternion oldRotation;

    public Vector2 oposition1;
    public Vector2 oposition2;
    public int isforward = 0;
    bool isSingleFinger = false;
    public Vector2 preSingleTouchPosition;
    public Vector2 oldPosition1;
    public Vector2 oldPosition2;
    public float beginTouchDistance;
    public Vector3 currentPosition;
    public float speed = 1f;

    /// <summary>
    /// Writes the pose captured in OnEnable to the main camera rather than to this transform.
    /// </summary>
    public void Chongzhi()
    {
        Camera.main.transform.position = oldPosition;
        Camera.main.transform.rotation = oldRotation;
    }
    /// <summary>
    /// The pose is captured again each time the component is enabled, so Chongzhi returns to the
    /// latest enable-time pose.
    /// </summary>
    private void OnEnable()
    {
        oldPosition = transform.position;
        oldRotation = transform.rotation;
    }
    void Update()
    {
        camerarotate();
        AndroidCameraCrl();
    }
    void camerarotate()
    {
        float mouseX = Input.GetAxis("Mouse X");
        float mouseY = -Input.GetAxis("Mouse Y");
        if (Input.GetKey(KeyCode.Mouse0) && !EventSystem.current.IsPointerOverGameObject() && GUIUtility.hotControl == 0)
        {
            transform.RotateAround(target.transform.position, Vector3.up, mouseX * 5);

            // The pitch correction is folded into the same rotation: with pitch 20 and a step of
            // -10, x is 10, so the rotation becomes -10 + 5 = -5 and the pitch lands on 15.
            float x = transform.eulerAngles.x + mouseY * 5;
            if (x < 15)
            {

                transform.RotateAround(target.transform.position, transform.right, mouseY * 5 + (15 - x));
            }
            else if (x > 85)
            {

                transform.RotateAround(target.transform.position, transform.right, mouseY * 5 - (x - 85));
            }
            else
            {
                transform.RotateAround(target.transform.position, transform.right, mouseY * 5 );
            }
        }

    }
    private void AndroidCameraCrl()
    {
        // Three or more touches do nothing.
        if (Input.touchCount <= 0)
            return;

        if (Input.touchCount == 1 && !EventSystem.current.IsPointerOverGameObject() && GUIUtility.hotControl == 0)
        {
            SingleTouch();
        }
        else if (Input.touchCount == 2 && !EventSystem.current.IsPointerOverGameObject() && GUIUtility.hotControl == 0)
        {
            DoubleTouch();
        }
    }

    public void SingleTouch()
    {


        // isSingleFinger is false after a two-finger frame, so the first one-finger frame re-bases
        // the stored position instead of using an old one.
        if (Input.GetTouch(0).phase == TouchPhase.Began || !isSingleFinger)
        {
            preSingleTouchPosition = Input.GetTouch(0).position;
        }
        if (Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            float mouseX = Input.GetTouch(0).deltaPosition.x;
            float mouseY = Input.GetTouch(0).deltaPosition.y;

            // Touch rotation uses 0.5 degrees per pixel of finger movement, compared with 5
            // degrees per mouse-axis unit in camerarotate.
            transform.RotateAround(target.transform.position, Vector3.up, mouseX * 0.5f);

            float x = transform.eulerAngles.x + mouseY * 0.5f;
            if (x < 15)
            {

                transform.RotateAround(target.transform.position, transform.right, mouseY * 0.5f + (15 - x));
            }
            else if (x > 85)
            {

                transform.RotateAround(target.transform.position, transform.right, mouseY * 0.5f - (x - 85));
            }
            else
            {
                transform.RotateAround(target.transform.position, transform.right, mouseY * 0.5f);
            }
            preSingleTouchPosition = Input.GetTouch(0).position;
        }

        isSingleFinger = true;
    }
    public void DoubleTouch()
    {
        // The finger positions, their spacing and the camera position are captured only on a frame
        // that follows a one-finger frame, and later two-finger frames compare against them.
        if (isSingleFinger)
        {
            oldPosition1 = Input.GetTouch(0).position;
            oldPosition2 = Input.GetTouch(1).position;

            beginTouchDistance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);//初始化固定值

            currentPosition = transform.localPosition;//当前摄像机位置获取
        }

        if (Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            if (Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                Vector2 newFingerOnePositon = Input.GetTouch(0).position - oldPosition1;
                Vector2 newFingerTwoPositon = Input.GetTouch(1).position - oldPosition2;

                // This is the dot product of the two fingers' directions since the baseline. A
                // value from 0 to 1 means they move roughly the same way, which pans, and a
                // negative value means they move apart or together, which zooms.
                float dot = Vector2.Dot(newFingerOnePositon.normalized, newFingerTwoPositon.normalized);
                if (dot <= 1 && dot >= 0)
                {
                    //看右前方     平移摄像机
                    transform.Translate(new Vector3(-Input.touches[0].deltaPosition.x * Time.deltaTime, -Input.touches[0].deltaPosition.y * Time.deltaTime, 0));

                }
                else if (dot < 0 && dot >= -1)
                {
                    //看  全貌     缩放摄像机

                    float t = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position) / beginTouchDistance - 1;//变化的值 ,0表示未动
                    // t is the relative change in finger spacing. For example, fingers that start
                    // 200 px apart and are now 300 px apart give t = 0.5, which moves the camera
                    // forward 50 units per second. Closer fingers give a negative t and move it
                    // back.
                    transform.Translate(t * Vector3.forward * Time.deltaTime * 100);




                    // Local height is clamped to 30–100 after each zoom step.
                    if (transform.localPosition.y <30)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, 30, transform.localPosition.z);
                    }
                    if (transform.localPosition.y > 100)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, 100, transform.localPosition.z);
                    }

                }
            }
        }
        isSingleFinger = false;

    }
}

/*
 * Variant with its own maxPitch whose keepInside does nothing, so the camera moves without any
 * bounds clamp and the bounds field stays at its default.
 */
using UnityEngine;

/// <summary>
/// 绕中心的环绕相机：同 PPPCameraControl，但给出俯仰上限，不限制范围。
/// </summary>
public class PPPCameraControlCenter : PPPCameraControl
{
    public static PPPCameraControlCenter Create(Camera camera, Transform target, float minDistance, float maxDistance, float minPitch, float maxPitch, float speed, bool autoRotate)
    {
        PPPCameraControlCenter control = PPP.addComponent<PPPCameraControlCenter>(camera.gameObject);
        // maxPitch is set here because setup does not touch it.
        control.maxPitch = maxPitch;
        control.setup(target, speed, minDistance, maxDistance, minPitch, autoRotate);
        return control;
    }

    protected override void keepInside()
    {
    }
}

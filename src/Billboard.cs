/*
 * Copies the main camera's rotation in LateUpdate, after Update-driven camera moves, and skips
 * frames without a main camera.
 */
using UnityEngine;

/// <summary>
/// 每帧朝向主相机 (与相机同向, 文字不反)
/// </summary>
public class Billboard : MonoBehaviour
{
    void LateUpdate()
    {
        Camera cam = Camera.main;
        if (cam != null)
        {
            transform.rotation = cam.transform.rotation;
        }
    }
}

/*
 * Spins its object about local Z at speed degrees per second.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
    public float speed = 180f;


    void Update()
    {
        //默认情况下，Z轴正方向旋转
        transform.Rotate(Vector3.forward * Time.deltaTime * speed);
    }
     
}

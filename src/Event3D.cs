/*
 * Forwards Unity's mouse messages on an object with a collider to public Action fields; each fires
 * only when it is set.
 */
using System;
using UnityEngine;

/// <summary>
/// 3D 物体的鼠标事件: 点击 (OnMouseUpAsButton), 进入, 按下, 离开, 抬起
/// </summary>
public class Event3D : MonoBehaviour
{
    public Action actionOnClick;
    public Action actionOnEnter;
    public Action actionOnDown;
    public Action actionOnExit;
    public Action actionOnUp;

    // 加上 (或取已有的) Event3D, 点击回调换成 onClick
    public static Event3D addEvent(GameObject obj, Action onClick)
    {
        Event3D script = PPP.addComponent<Event3D>(obj);
        script.actionOnClick = onClick;
        return script;
    }

    void OnMouseUpAsButton()
    {
        actionOnClick?.Invoke();
    }

    void OnMouseEnter()
    {
        actionOnEnter?.Invoke();
    }

    void OnMouseDown()
    {
        actionOnDown?.Invoke();
    }

    void OnMouseExit()
    {
        actionOnExit?.Invoke();
    }

    void OnMouseUp()
    {
        actionOnUp?.Invoke();
    }
}

/*
 * Base for UI scripts. Init runs once, from Awake or from an earlier direct call, and fills null
 * public GameObject and Component fields from descendants with the same name. It then routes every
 * descendant Button's click to OnClick. addScript finds a Component type by name across the loaded
 * assemblies.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面脚本基类: Awake 里 Init, 按名字绑定子物体到公有字段, 子物体上的按钮都转到 OnClick
/// </summary>
public class PPPUIBase : MonoBehaviour
{
    /// <summary>
    /// Kept out of serialization, so each instance, including copies made by Instantiate, starts
    /// uninitialized and binds its own children.
    /// </summary>
    [NonSerialized]
    bool isInited;

    protected virtual void Awake()
    {
        Init();
    }

    public virtual void Init()
    {
        // 同一个对象只绑定一次, 按钮不会重复注册
        if (isInited)
        {
            return;
        }
        isInited = true;

        // 还是空的 GameObject / Component 公有字段, 绑定到同名的子物体 (未激活的也算)
        Transform[] arrChild = GetComponentsInChildren<Transform>(true);
        foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            bool isGameObject = field.FieldType == typeof(GameObject);
            if (!isGameObject && !typeof(Component).IsAssignableFrom(field.FieldType))
            {
                continue;
            }
            if (field.GetValue(this) as UnityEngine.Object != null)
            {
                continue;
            }
            foreach (Transform child in arrChild)
            {
                // The root is skipped, so a field named like this object never binds to itself;
                // the first matching descendant in hierarchy order wins.
                if (child == transform || child.name != field.Name)
                {
                    continue;
                }
                if (isGameObject)
                {
                    field.SetValue(this, child.gameObject);
                }
                else
                {
                    Component com = child.GetComponent(field.FieldType);
                    if (com == null)
                    {
                        // A child with the right name but without the field's component is
                        // skipped, and the search goes on.
                        continue;
                    }
                    field.SetValue(this, com);
                }
                break;
            }
        }

        foreach (Button btn in GetComponentsInChildren<Button>(true))
        {
            // Each foreach iteration captures its own btn, so every listener passes its own
            // button.
            btn.onClick.AddListener(() => OnClick(btn));
        }
    }

    public virtual void OnClick(Button btn)
    {
    }

    /// <summary>
    /// 取物体上名为 className 的脚本, 没有就加上
    /// </summary>
    public static Component addScript(GameObject obj, string className)
    {
        Type type = null;
        foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
        {
            // asm.GetType needs the full type name, so a namespaced type is found only when
            // className includes its namespace.
            Type t = asm.GetType(className);
            if (t != null && typeof(Component).IsAssignableFrom(t))
            {
                type = t;
                break;
            }
        }
        if (type == null)
        {
            Debug.LogError("addScript: 找不到脚本 " + className);
            return null;
        }
        Component com = obj.GetComponent(type);
        if (com == null)
        {
            com = obj.AddComponent(type);
        }
        return com;
    }
}

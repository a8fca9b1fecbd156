/*
 * Loads a dialog prefab from Resources, parents it under this manager, and runs its script's
 * InitializeScene and then OnSceneActivated with the caller's data. Callers reach it through the
 * static instance set in Awake, so a DialogMgr must exist in the scene first.
 */
using UnityEngine;

/// <summary>
/// 弹窗管理: 把 Resources 里的弹窗预制体放到自己下面
/// </summary>
public class DialogMgr : MonoBehaviour
{
    public static DialogMgr instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 打开弹窗. 预制体上没有弹窗脚本时, 加上路径最后一段同名的脚本
    /// </summary>
    public UIDialogBase PushDialogImmediately(string path, params object[] data)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            Debug.LogError("DialogMgr: 找不到弹窗 " + path);
            return null;
        }
        GameObject obj = Instantiate(prefab);
        // Passing false keeps the prefab's local layout instead of its world position.
        obj.transform.SetParent(transform, false);
        obj.SetActive(true);

        UIDialogBase dialog = obj.GetComponent<UIDialogBase>();
        if (dialog == null)
        {
            // For path "UI/SingleBtnDialog" the script name is "SingleBtnDialog"; a path without
            // '/' uses the whole string, because LastIndexOf returns -1.
            dialog = PPPUIBase.addScript(obj, path.Substring(path.LastIndexOf('/') + 1)) as UIDialogBase;
        }
        if (dialog == null)
        {
            Debug.LogError("DialogMgr: 没有弹窗脚本 " + path);
            Destroy(obj);
            return null;
        }
        dialog.InitializeScene();
        dialog.OnSceneActivated(data);
        return dialog;
    }

    // 关闭指定的弹窗
    public static void CloseDialog(UIDialogBase dialog)
    {
        Destroy(dialog.gameObject);
    }
}

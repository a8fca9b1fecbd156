/*
 * Text panel for a camera's name, description, UUID and IP; MonitorItemTip fills it and shows or
 * hides it through the static Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonitorInfoPanel : PPPUIBase
{
    //ui anchor
    public Text txtName, txtDetail, txtUUID, txtIP;

    public static MonitorInfoPanel Instance;
    #region 引擎内置方法 ==========================================================
    public override void Init()
    {
        base.Init();
        Instance = this;
    }
    #endregion
}

/*
 * A two-button dialog. OnSceneActivated reads the message, an optional cancel label and a callback
 * from the data array, and OnClick closes the dialog before the callback runs.
 */
using System;
using UnityEngine.UI;

/// <summary>
/// 双按钮框: 参数 (消息, 取消按钮文字 (空则不变), Action&lt;bool&gt;), 确定回调 true, 取消回调 false
/// </summary>
public class DoubleBtnDialog : UIDialogBase
{
    public Text txtMsg;
    public Text txtCancel;
    public Button btnOK;
    public Button btnCancel;

    Action<bool> actionResult;

    public override void OnSceneActivated(params object[] sceneData)
    {
        base.OnSceneActivated(sceneData);
        txtMsg.text = sceneData.Length > 0 && sceneData[0] != null ? sceneData[0].ToString() : "";
        // An empty or non-string second item keeps the cancel text set on the prefab.
        if (sceneData.Length > 1 && !string.IsNullOrEmpty(sceneData[1] as string))
        {
            txtCancel.text = sceneData[1] as string;
        }
        // A third item of any other type leaves the callback null, so both buttons only close the
        // dialog.
        actionResult = sceneData.Length > 2 ? sceneData[2] as Action<bool> : null;
    }

    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnOK) || btn.Equals(btnCancel))
        {
            bool isOK = btn.Equals(btnOK);
            OnBackPressed();
            if (actionResult != null)
            {
                actionResult(isOK);
            }
        }
    }
}

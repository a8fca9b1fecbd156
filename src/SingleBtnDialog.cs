/*
 * One-button message dialog that shows the first data item's text, or an empty string when that
 * item is absent or null; OK closes it through OnBackPressed.
 */
using UnityEngine.UI;

/// <summary>
/// 单按钮框: 参数 (消息), 确定关闭
/// </summary>
public class SingleBtnDialog : UIDialogBase
{
    public Text txtMsg;
    public Button btnOK;

    public override void OnSceneActivated(params object[] sceneData)
    {
        base.OnSceneActivated(sceneData);
        txtMsg.text = sceneData.Length > 0 && sceneData[0] != null ? sceneData[0].ToString() : "";
    }

    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnOK))
        {
            OnBackPressed();
        }
    }
}

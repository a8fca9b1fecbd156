/*
 * Dialog that closes itself through OnBackPressed when its close button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuJinLouPanDialog : UIDialogBase
{
    public Button btnClose;//楼盘关闭按钮
    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnClose))
            OnBackPressed();
    }
}

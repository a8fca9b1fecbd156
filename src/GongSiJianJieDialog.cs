/*
 * Dialog whose close button calls OnBackPressed after the base class has handled the click.
 */
using UnityEngine;
using UnityEngine.UI;

public class GongSiJianJieDialog : UIDialogBase
{
    public Button btnClose;//公司简介关闭按钮
    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnClose))
            OnBackPressed();
    }
}

/*
 * Shows a form text passed in on activation and routes three buttons. Pay opens ZhiFuDialog over
 * this dialog, cancel closes it and returns to ZhuFangUserDialog, and sign opens QianMingDialog
 * with this dialog's GameObject.
 */
using CKGY.Models;
using UnityEngine;
using UnityEngine.UI;
using System;

public class SignDialog : UIDialogBase
{
    public Button btnZhiFu;
    public Button btnQuXiao;
    public Text txtBiaoDan;
    public Button btnQianMing;
    public RawImage imgQianMing;
    public GameObject Content;

    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnZhiFu))
        {
            DialogMgr.instance.PushDialogImmediately("Prefabs2D/ZhiFuDialog");
            return;
        }
        else if (btn.Equals(btnQuXiao))
        {
            OnBackPressed();
            DialogMgr.instance.PushDialogImmediately("Prefabs2D/ZhuFangUserDialog");
        }else if (btn.Equals(btnQianMing))
        {
            DialogMgr.instance.PushDialogImmediately("QianMing/QianMingDialog", this.gameObject);
        }
    }

    public override void OnSceneActivated(params object[] sceneData)
    {
        base.OnSceneActivated(sceneData);
        // Any argument count other than one leaves txtBiaoDan unchanged.
        if (sceneData.Length != 1)
        {
            return;
        }
        txtBiaoDan.text = sceneData[0].ToString();
    }
}

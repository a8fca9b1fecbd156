/*
 * Dialog listing button choices. Close goes back; any other click is checked against the choice
 * buttons. ItemHuXingXuanZe holds the text fields, button and id for one list entry.
 */
using CKGY.Models;
using System;
using UnityEngine;
using UnityEngine.UI;

public class HuXingXuanZeDialog : UIDialogBase
{
    public Button btnClose;
    public Button[] arrBtnHuXing;
    public HorizontalLayoutGroup lay;

    public override void OnSceneActivated(params object[] sceneData)
    {
        base.OnSceneActivated(sceneData);
    }
    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnClose))
            OnBackPressed();
        else
        {
            // Scans the choice buttons in order and stops at the first one equal to the clicked
            // button.
            for (uint i = 0; i < arrBtnHuXing.Length; i++)
            {
                if (btn.Equals(arrBtnHuXing[i]))
                {
                    break;
                }
            }
        }
    }
}
public class ItemHuXingXuanZe : PPPUIBase
{
    public Text txtTitle, txtArea, txtDetail;//标题（几室）,房间面积，房间描述
    public Button btnHuXing;//户型按钮
    public uint dwHuXing;
}

/*
 * Shows the details of one chosen Room and copies its fields into the shared
 * DATA_DEFINE.dataHouse. ZhiFuDialog later reads the floor and room number from there to find the
 * room. Confirming closes this dialog and opens ZhuFangUserDialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CKGY.Models;

public class XinXiQueRenDialog : UIDialogBase
{
    public Button btnQueRen;
    public Button btnClose;
    public Text txtFengGe;
    public Text txtShiHao;
    public Text txtJiaGe;
    public Text txtMianJi;
    public Text txtHuXing;

    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnClose))
        {
            OnBackPressed();
            return;
        }
        else if (btn.Equals(btnQueRen))
        {
            OnBackPressed();
            DialogMgr.instance.PushDialogImmediately("Prefabs2D/ZhuFangUserDialog");
        }
    }

    public override void OnSceneActivated(params object[] sceneData)
    {
        base.OnSceneActivated(sceneData);
        // A null argument list, or one without exactly one item, leaves both the labels and
        // dataHouse untouched.
        if (sceneData == null)
        {
            return;
        }
        if (sceneData.Length != 1)
        {
            return;
        }
        Room room = sceneData[0] as Room;
        txtFengGe.text = room.strStyle;
        txtJiaGe.text = room.dPrice + "元/月";
        txtHuXing.text = room.strHuXingDetail;
        // Uses the same label scheme as the floor list, so floor 3, room 5 shows 305.
        txtShiHao.text = room.dwLouCeng + "0" + room.dwShiHao;
        txtMianJi.text = room.dMianJi + "㎡";

        DATA_DEFINE.dataHouse.dMianJi = room.dMianJi;
        DATA_DEFINE.dataHouse.dPrice = room.dPrice;
        DATA_DEFINE.dataHouse.strHuXing = room.strHuXing;
        DATA_DEFINE.dataHouse.dwLouCeng = room.dwLouCeng;
        DATA_DEFINE.dataHouse.dwShiHao = room.dwShiHao;
        DATA_DEFINE.dataHouse.strHuXingDetail = room.strHuXingDetail;
        DATA_DEFINE.dataHouse.strLouHao = room.strLouHao;
        DATA_DEFINE.dataHouse.strHuXing = room.strHuXing;
        DATA_DEFINE.dataHouse.strStyle = room.strStyle;
        DATA_DEFINE.dataHouse.strOtherInfo = room.strOtherInfo;
        DATA_DEFINE.dataHouse.strType = room.strType;
    }
}

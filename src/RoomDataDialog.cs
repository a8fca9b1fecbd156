/*
 * Dialog for one room. Activation takes a floor and room number and shows them in the title. The
 * second button fetches that room's records and opens a dialog with them. Any other button shows a
 * message dialog.
 */
using CKGY.Models;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoomDataDialog : UIDialogBase
{
    public Button btnClose, btnRZ;
    public Text txtRoomData;

    public uint dwLouCeng, dwShiHao;
    public Dictionary<int, List<RepairInfo>> dicRoomIDListDate;
    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnClose))
            OnBackPressed();
        else if(btn.Equals(btnRZ))
        {
            DATA_DEFINE.getRequestListForRoom(new DATA_DEFINE.CMD_RequestListForRoom() { dwLouCeng = dwLouCeng, dwShiHao = dwShiHao }, (list) =>
            {
                // The label joins floor, "0" and room number: floor 5, room 3 gives "503"; floor
                // 12, room 15 gives "12015".
                DialogMgr.instance.PushDialogImmediately("Prefabs2D/WeiXiuOneRoomDialog",(dwLouCeng+"0"+dwShiHao),list);
            });
        }
        else
            DialogMgr.instance.PushDialogImmediately(UIDialog.SingleBtnDialog, "权限不足");
    }
    public override void OnSceneActivated(params object[] sceneData)
    {
        base.OnSceneActivated(sceneData);
        if (sceneData == null)
            return;
        // Exactly two values are needed. TryParse sets a value to 0 when its text does not parse,
        // so ("12","x") shows floor 12, room 0.
        if (sceneData.Length != 2)
            return;
        uint.TryParse(sceneData[0].ToString(), out dwLouCeng);
        uint.TryParse(sceneData[1].ToString(), out dwShiHao);
        txtRoomData.text = "示例城区公寓1号楼" + dwLouCeng + "层" + dwShiHao + "室";
    }
}

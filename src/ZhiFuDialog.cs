/*
 * Confirming payment marks the room held in DATA_DEFINE.dataHouse as 出租 with today's move-in date.
 * The tenant details from dataHouse are then copied onto the result of PPP.CloneWithJson for the
 * matching listed Room, which is sent with DATA_DEFINE.updateRoomInfo.
 */
using CKGY.Models;
using UnityEngine;
using UnityEngine.UI;
using System;

public class ZhiFuDialog : UIDialogBase
{
    public Button btnClose;
    public Button btnQuXiao;
    public Button btnYiWanChen;
    public Image imgEeWeiMa;

    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnClose))
        {
            OnBackPressed();
            return;
        }
        else if (btn.Equals(btnQuXiao))
        {
            OnBackPressed();
            return;
        }
        else if (btn.Equals(btnYiWanChen))
        {
            DATA_DEFINE.dataHouse.state = ROOM_STATE.出租;
            // The yyyy/M/d format has no zero padding.
            DATA_DEFINE.dataHouse.strDateIn = DateTime.Now.ToString("yyyy/M/d");
            // Finds the room by the floor and room number stored in dataHouse. If none is found, a
            // message is shown and nothing is sent.
            Room room = DATA_DEFINE.getItem(DATA_DEFINE.dataHouse.dwLouCeng, DATA_DEFINE.dataHouse.dwShiHao);
            if (room == null)
            {
                PPP.pppShow(true, null);
                return;
            }
            room = PPP.CloneWithJson(room);
            room.state = DATA_DEFINE.dataHouse.state;
            room.strName = DATA_DEFINE.dataHouse.strName;
            room.strPhoneNum = DATA_DEFINE.dataHouse.strPhoneNum;
            room.strIDCardNum = DATA_DEFINE.dataHouse.strIDCardNum;
            room.strDateIn = DATA_DEFINE.dataHouse.strDateIn;
            room.dwZuLinYueShu = DATA_DEFINE.dataHouse.dwZuLinYueShu;
            room.dShui = DATA_DEFINE.dataHouse.dShui;
            room.dDian = DATA_DEFINE.dataHouse.dDian;
            room.strOtherInfo = DATA_DEFINE.dataHouse.strOtherInfo;

            // Only after the update reports back is dataHouse reset to a fresh Room and
            // xiaoquScene opened, so the next rental starts from empty fields.
            DATA_DEFINE.updateRoomInfo(room, () =>
            {
                DATA_DEFINE.dataHouse = new Room();
                SceneLoading.OpenScene("xiaoquScene");
            });
        }
    }
}

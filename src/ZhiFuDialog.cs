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
            DATA_DEFINE.dataHouse.strDateIn = DateTime.Now.ToString("yyyy/M/d");
            Room temp = DATA_DEFINE.getItem(DATA_DEFINE.dataHouse.dwLouCeng, DATA_DEFINE.dataHouse.dwShiHao);
            if (temp == null)
            {
                PPP.pppShow(true, null);
                return;
            }
            temp = PPP.CloneWithJson(temp);
            temp.state = DATA_DEFINE.dataHouse.state;
            temp.strName = DATA_DEFINE.dataHouse.strName;
            temp.strPhoneNum = DATA_DEFINE.dataHouse.strPhoneNum;
            temp.strIDCardNum = DATA_DEFINE.dataHouse.strIDCardNum;
            temp.strDateIn = DATA_DEFINE.dataHouse.strDateIn;
            temp.dwZuLinYueShu = DATA_DEFINE.dataHouse.dwZuLinYueShu;
            temp.dShui = DATA_DEFINE.dataHouse.dShui;
            temp.dDian = DATA_DEFINE.dataHouse.dDian;
            temp.strOtherInfo = DATA_DEFINE.dataHouse.strOtherInfo;

            DATA_DEFINE.updateRoomInfo(temp, () =>
            {
                DATA_DEFINE.dataHouse = new Room();
                SceneLoading.OpenScene("xiaoquScene");
            });
        }
    }
}

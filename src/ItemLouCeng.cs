/*
 * UI item types that expose Text, Image and Room fields for a list row to fill in.
 */
using CKGY.Models;
using UnityEngine;
using UnityEngine.UI;

public class ItemLouCeng : PPPUIBase
{
    public Text txtLouCeng,txtPrice,txtJiRenJian,txtDaoQiDate,txtRoomState;
    public Image imgBg, imgIsWeiXiu;  // 楼层背景图/租户已预约维修
}
public class ItemHuXing : PPPUIBase
{
    public Text txtHuXing;
    public Room info;
}

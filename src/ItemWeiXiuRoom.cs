/*
 * UI item holding the text fields, photo image and button for one list row.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemWeiXiuRoom : PPPUIBase
{
    public Text txtBaoXiuShiJian, txtWeiXiuJinDu, txtJinDuMiaoShu, txtBaoXiuMiaoShu, txtWeiXiuJinE;
    public Image imgBaoXiuZhaoPian;
    public Button btnWeiXiu;

}

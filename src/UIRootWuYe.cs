/*
 * Clears the compared house's strHuXing, then returns to xiaoquScene through SceneLoading when the
 * return button is clicked.
 */
using CKGY.Models;
using UnityEngine;
using UnityEngine.UI;

public class UIRootWuYe : UIRootBase
{
    public Button btnReturn;//返回按钮

    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnReturn))
        {
            DATA_DEFINE.dataHouseBiJiao.strHuXing = "";
            SceneLoading.OpenScene("xiaoquScene");
        }
    }
}

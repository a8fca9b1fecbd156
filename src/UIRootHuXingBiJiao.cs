/*
 * Routes this screen's buttons: btnReturn empties DATA_DEFINE.dataHouseBiJiao.strHuXing and then
 * opens 7-16Scene, while btnShoumai1 and btnShoumai2 both open manyouScene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 二级界面720       户型比较
/// </summary>
public class UIRootHuXingBiJiao : UIRootBase
{

    public Button btnReturn;
    public Button btnShoumai1;
    public Button btnShoumai2;

    public override void OnClick(Button btn)
    {
        // base.OnClick runs first for every button, and a button matching none of the branches
        // gets nothing more.
        base.OnClick(btn);
        if (btn.Equals(btnReturn))
        {
            DATA_DEFINE.dataHouseBiJiao.strHuXing = "";
            SceneLoading.OpenScene("7-16Scene");
        }
        else if (btn.Equals(btnShoumai1))
        {
            SceneLoading.OpenScene("manyouScene");
        }
        else if (btn.Equals(btnShoumai2))
        {
            SceneLoading.OpenScene("manyouScene");
        }
    }
}

/*
 * Routes this screen's buttons: btnReturn and btnBack load 7-16Scene and xiaoquScene straight
 * through SceneManager, and btnFengGe opens XuanZeZhuangXiuDialog with the manyouObj transform.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 二级界面722       漫游
/// </summary>
public class UIRootManYou : UIRootBase
{

    public Button btnReturn;

    public Button btnFengGe;

    public Button btnBack;

    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnReturn))
        {
            SceneManager.LoadScene("7-16Scene");
        }
        else if (btn.Equals(btnFengGe))
        {
            // manyouObj is looked up at click time, so it has to be active in the loaded scene for
            // Find to return it.
            DialogMgr.instance.PushDialogImmediately("Prefabs2D/XuanZeZhuangXiuDialog", GameObject.Find("manyouObj").transform);
        }
        else if (btn.Equals(btnBack))
        {
            SceneManager.LoadScene("xiaoquScene");
        }
    }
}

/*
 * Grid container for the video tiles and an add button, which stays a child of the grid and is
 * kept last. MonitorItemTip and VideoPlayerPC reach the grid, its cell size and the button through
 * the static Instance set in Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonitorGridVideo : PPPUIBase
{

    //ui anchor

    public const int MAX_VIDEO = 6;

    public Button btnAddVideo;

    public static MonitorGridVideo Instance;
    #region 引擎内置方法 ==========================================================
    public GridLayoutGroup getGrid()
    {
        return GetComponent<GridLayoutGroup>();
    }
    public override void Init()
    {
        base.Init();
        Instance = this;
    }

    #region 消息回调方法 ==========================================================
    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnAddVideo))
        {
            // Scaling to zero hides the grid while it stays active; openCamera scales it back to
            // one and hides the models again.
            transform.localScale = Vector3.zero;
            PPP.showModel(true, "Model");
            PPP.showModel(true, "Windows");
        }
    }

    #endregion

    public void setBtnAdd()
    {
        // childCount includes the add button: with six tiles the count is 7 and the button hides,
        // with five tiles it is 6 and the button shows.
        btnAddVideo.gameObject.SetActive(Instance.transform.childCount <= MAX_VIDEO);
    }

    /// <summary>
    /// Replaces all open tiles with the cameras listed in the saved YuShe list.
    /// </summary>
    public void onClickYuShe()
    {
        //关闭全部
        for (int i = Instance.transform.childCount - 1; i >= 0; i--)
        {
            // The loop counts down so the indices stay valid if recycling detaches the child.
            Transform child = Instance.transform.GetChild(i);
            if (child.GetComponent<VideoPlayerPC>())
            {
                PPPPool.Recycle(child.gameObject, true);
            }
        }

        //打开全部
        foreach (string str in SaveDataLocal.Instance.saveData.listCameraIDYuShe)
        {
            // Saved IDs that are not in the loaded camera table are skipped.
            if (VideoPlayerPC.dicMonitorID.ContainsKey(str))
            {
                MonitorItemTip.openCamera(str, VideoPlayerPC.dicMonitorID[str]);
            }
        }
        setBtnAdd();
    }

    #endregion

}

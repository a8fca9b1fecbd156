/*
 * Holds one video tile in MonitorGridVideo and the static camera table. initData parses a text
 * config into dicMonitorID and strVideoUrlRoot, then shows and wires the scene icons whose names
 * match. MonitorItemTip.openCamera later builds a tile from that data and calls play. Each tile
 * can close itself, switch between grid size and a large view that hides its siblings, and add or
 * remove its camera from the saved YuShe list, which MonitorGridVideo.onClickYuShe reopens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VideoPlayerPC : PPPUIBase
{
    //ui anchor
    public Button btnMax;
    public Button btnClose;

    public Button btnYuShe;

    public RawImage rawImage;

    public UniversalMediaPlayer player;

    public GameObject objLoading;

    //vars

    public string strPath;

    /// <summary>
    /// True while this tile fills the grid and its siblings are hidden.
    /// </summary>
    public bool isCurrentMax;

    public Text txtBtnYuShe;

    public string strCameraID;

    public class CMD_VIDEO
    {
        public string strUUID = "";
        public string strDescription = "";
        public string strIP = "";
    }

    /// <summary>
    /// Maps a camera ID to its parsed data; only initData fills it, and it clears the table first.
    /// </summary>
    public static Dictionary<string, CMD_VIDEO> dicMonitorID = new Dictionary<string, CMD_VIDEO>();
    /// <summary>
    /// Default root, replaced when the config's first line starts with http or rtsp.
    /// </summary>
    public static string strVideoUrlRoot = "http://monitor.example:9020";

    public static List<GameObject> listMonitorIcon = new List<GameObject>();//当前监控视图场景中的监控

    public static string strMonitorSet = "";//本场景监控id

    public static void initData(string str, List<GameObject> listTip)
    {
        MonitorInfoPanel.Instance.gameObject.SetActive(false);
        listMonitorIcon = listTip;

        byte[] data0 = PPP.getByteWithStr(str);
        // Strips a leading UTF-8 byte-order mark (EF BB BF) before decoding, but only when more
        // bytes follow it.
        if (data0.Length > 3 && data0[0] == 0xef && data0[1] == 0xbb && data0[2] == 0xbf)
        {
            byte[] data = new byte[data0.Length - 3];
            PPP.memcpy(data, data0, data0.Length - 3, 0, 3);

            str = PPP.getStringWithByte(data, false);
        }


        // Turns CRLF and lone CR into LF so the split works for any line ending.
        str = str.Replace("\r\n", "\n");
        str = str.Replace("\r", "\n");
        string[] values = str.Split(new string[] { "\n" }, StringSplitOptions.None);
        //首行必须是url

        dicMonitorID.Clear();
        // The first line is never read as a camera entry, even when it is not a URL and the root
        // stays unchanged.
        if (values.Length > 0 && (values[0].StartsWith("http") || values[0].StartsWith("rtsp")))
        {
            strVideoUrlRoot = values[0];
        }
        for (int i = 1; i < values.Length; i++)
        {
            // Each later line reads id_UUID_description_IP, for example cam1_u1_Lobby gives ID
            // cam1, UUID u1, description Lobby and an empty IP; missing or empty parts stay empty.
            string[] tempValues = values[i].Split('_');
            var info = new CMD_VIDEO();
            string monitorId = "";
            if (tempValues.Length >= 1 && !string.IsNullOrEmpty(tempValues[0]))
            {
                monitorId = tempValues[0];
            }
            if (tempValues.Length >= 2 && !string.IsNullOrEmpty(tempValues[1]))
            {
                info.strUUID = tempValues[1];
            }
            if (tempValues.Length >= 3 && !string.IsNullOrEmpty(tempValues[2]))
            {
                info.strDescription = tempValues[2];
            }
            if (tempValues.Length >= 4 && !string.IsNullOrEmpty(tempValues[3]))
            {
                info.strIP = tempValues[3];
            }
            // Lines without a UUID, such as blank lines, are dropped, and a repeated ID overwrites
            // the earlier entry.
            if (!string.IsNullOrEmpty(info.strUUID))
            {
                dicMonitorID[monitorId] = info;
            }
        }

        for (int i = 0; i < listMonitorIcon.Count; i++)
        {
            GameObject obj = listMonitorIcon[i];
            // Icons are matched by GameObject name: unmatched icons are hidden, and matched ones
            // get a Billboard and a MonitorItemTip.
            if (!dicMonitorID.ContainsKey(obj.name))
            {
                obj.SetActive(false);
                continue;
            }
            else
            {
                obj.SetActive(true);
                PPP.addComponent<Billboard>(obj);
                PPP.addComponent<MonitorItemTip>(obj).setValue(obj.name, dicMonitorID[obj.name]);
            }
        }

    }

    #region 引擎内置方法 ==========================================================
    public override void Init()
    {
        base.Init();
        // Hides the loading image once the player reports playing, which covers streams that start
        // after play has returned.
        player.AddPlayingEvent(() =>
        {
            objLoading.SetActive(false);
        });
        // The cell size is taken from the grid only once and reused to undo the large view; a
        // value set in the Inspector is kept.
        if (startImageSize.Equals(Vector2.zero))
        {
            startImageSize = MonitorGridVideo.Instance.getGrid().cellSize;
        }
    }
    #endregion

    public Vector2 startImageSize = Vector2.zero;

    #region 消息回调方法 ==========================================================
    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnClose))
        {
            // A maximized tile is restored first, so its siblings show again.
            if (isCurrentMax)
            {
                OnClick(btnMax);
            }
            // Returns the tile to the pool, then resets the cell size in case the tile had been
            // enlarged.
            PPPPool.Recycle(this.gameObject, true);
            MonitorGridVideo.Instance.getGrid().cellSize = startImageSize;
            MonitorGridVideo.Instance.setBtnAdd();
            // With a single child left, only the add button remains, so the grid is hidden and the
            // models are shown again.
            if (MonitorGridVideo.Instance.transform.childCount == 1)
            {
                MonitorGridVideo.Instance.gameObject.SetActive(false);
                PPP.showModel(true, "Model");
                PPP.showModel(true, "Windows");
            }
        }
        else if (btn.Equals(btnMax))
        {
            //点击最大化
            if (isCurrentMax)
            {
                // Restoring switches the path back to the sub stream, then reactivates every
                // sibling and replays each tile, this one included.
                isCurrentMax = false;

                MonitorGridVideo.Instance.getGrid().cellSize = startImageSize;
                btnMax.GetComponent<Image>().sprite = Resources.Load<Sprite>("Monitor/imgvideomax");

                //显示所有
                //sub
                strPath = strPath.Replace("main", "sub");
                for (int i = 0; i < transform.parent.childCount; i++)
                {
                    var obj = transform.parent.GetChild(i);
                    if (obj != null)
                    {
                        obj.gameObject.SetActive(true);
                        VideoPlayerPC video = obj.GetComponent<VideoPlayerPC>();
                        if (video != null && obj.gameObject.activeInHierarchy)
                        {
                            video.play();
                        }
                    }
                }

                // Reactivating the siblings also showed the add button, so its visibility is
                // worked out again from the count.
                MonitorGridVideo.Instance.setBtnAdd();
            }
            else
            {
                isCurrentMax = true;

                // The enlarged cell is three cells wide and two cells high, so 200 by 150 becomes
                // 600 by 300.
                MonitorGridVideo.Instance.getGrid().cellSize = new Vector2(startImageSize.x * 3, startImageSize.y * 2);
                btnMax.GetComponent<Image>().sprite = Resources.Load<Sprite>("Monitor/imgvideomin");
                //播放清晰的视频
                //main
                strPath = strPath.Replace("sub", "main");
                // Restarts this tile with the main-stream path, then deactivates every sibling,
                // the add button included.
                play();
                //把非此对象的全部隐藏
                for (int i = 0; i < transform.parent.childCount; i++)
                {
                    var obj = transform.parent.GetChild(i);
                    if (!obj.Equals(transform))
                    {
                        obj.gameObject.SetActive(false);
                    }
                }

            }
        }
        else if (btn.Equals(btnYuShe))
        {
            // The caption doubles as the state: the unsaved caption means add, and any other
            // caption means remove.
            if (txtBtnYuShe.text.Equals("预设"))
            {
                //添加预设
                if (!string.IsNullOrEmpty(strCameraID))
                {
                    // A duplicate ID is reported in a dialog and not added.
                    if (!SaveDataLocal.Instance.saveData.listCameraIDYuShe.Contains(strCameraID))
                    {
                        // When the list is full the oldest entry is dropped to make room for the new one.
                        if (SaveDataLocal.Instance.saveData.listCameraIDYuShe.Count >= MonitorGridVideo.MAX_VIDEO)
                        {
                            SaveDataLocal.Instance.saveData.listCameraIDYuShe.RemoveAt(0);
                        }
                        SaveDataLocal.Instance.saveData.listCameraIDYuShe.Add(strCameraID);
                        txtBtnYuShe.text = "取消预设";
                        // Saved at once so the list is kept.
                        SaveDataLocal.Instance.save();
                    }
                    else
                    {
                        DialogMgr.instance.PushDialogImmediately(UIDialog.SingleBtnDialog, "已存在相同的预设监控");
                    }
                }
            }
            else
            {
                if (SaveDataLocal.Instance.saveData.listCameraIDYuShe.Contains(strCameraID))
                {
                    SaveDataLocal.Instance.saveData.listCameraIDYuShe.Remove(strCameraID);
                    SaveDataLocal.Instance.save();
                }
                // The caption resets even if the ID was already missing from the list.
                txtBtnYuShe.text = "预设";
            }
        }
    }
    #endregion

    /// <summary>
    /// Shows the loading image, sets the path and starts the player. If the player is already
    /// playing when Play returns, the image hides at once; otherwise the playing event added in
    /// Init hides it.
    /// </summary>
    public void play()
    {
        Debug.Log(strPath);
        // Logs the path's bytes as JSON next to the plain path.
        Debug.Log(LitJson.JsonMapper.ToJson(PPP.getByteWithStr(strPath)));
        objLoading.SetActive(true);

        player.Path = strPath;
        player.Play();
        if (player.IsPlaying)
        {
            objLoading.SetActive(false);
        }
    }

}

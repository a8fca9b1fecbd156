/*
 * Turns a camera icon in the scene into an interactive marker. VideoPlayerPC.initData calls
 * setValue with the icon's name and the parsed camera data. setValue wires a 3D click to open the
 * feed, and pointer enter, down, exit and up to show or hide MonitorInfoPanel. openCamera, which
 * MonitorGridVideo also calls for saved YuShe cameras, builds the stream URL, adds a VideoPlayerPC
 * tile to the grid and hides the models.
 */
using UnityEngine;

public class MonitorItemTip : PPPUIBase
{
    public string monitorId;

    public TextMesh label;

    public VideoPlayerPC.CMD_VIDEO info;

    public void setValue(string monitorName, VideoPlayerPC.CMD_VIDEO info)
    {
        monitorId = monitorName;
        this.info = info;

        // Event3D.addEvent returns the component whose enter, down, exit and up actions are set
        // below; the click action opens this camera.
        var eventScript = Event3D.addEvent(gameObject, () =>
        {
            openCamera(monitorName, info);


        });
        // Enter and down fill the panel the same way. With null info every field is blanked, so
        // text from a previous icon does not remain.
        eventScript.actionOnEnter = () =>
        {
            MonitorInfoPanel.Instance.gameObject.SetActive(true);
            if (info != null)
            {
                MonitorInfoPanel.Instance.txtName.text = monitorId;
                MonitorInfoPanel.Instance.txtDetail.text = info.strDescription;
                MonitorInfoPanel.Instance.txtUUID.text = info.strUUID;
                MonitorInfoPanel.Instance.txtIP.text = info.strIP;
            }
            else
            {
                MonitorInfoPanel.Instance.txtName.text = "";
                MonitorInfoPanel.Instance.txtDetail.text = "";
                MonitorInfoPanel.Instance.txtUUID.text = "";
                MonitorInfoPanel.Instance.txtIP.text = "";
            }
        };
        eventScript.actionOnDown = () =>
        {
            MonitorInfoPanel.Instance.gameObject.SetActive(true);
            if (info != null)
            {
                MonitorInfoPanel.Instance.txtName.text = monitorId;
                MonitorInfoPanel.Instance.txtDetail.text = info.strDescription;
                MonitorInfoPanel.Instance.txtUUID.text = info.strUUID;
                MonitorInfoPanel.Instance.txtIP.text = info.strIP;
            }
            else
            {
                MonitorInfoPanel.Instance.txtName.text = "";
                MonitorInfoPanel.Instance.txtDetail.text = "";
                MonitorInfoPanel.Instance.txtUUID.text = "";
                MonitorInfoPanel.Instance.txtIP.text = "";
            }
        };
        // Exit and up both hide the panel, so it shows only while the icon is hovered or held.
        eventScript.actionOnExit = () =>
        {
            MonitorInfoPanel.Instance.gameObject.SetActive(false);
        };
        eventScript.actionOnUp = () =>
        {
            MonitorInfoPanel.Instance.gameObject.SetActive(false);
        };

        // When no label is assigned, it is found as the child named txtBianHao and given the
        // description; an assigned label keeps its text.
        if (label == null)
        {
            label = transform.Find("txtBianHao").GetComponent<TextMesh>();
            label.text = info.strDescription;
        }

        // Outside the editor, builds with one particular bundle ID prefix hide the label; all
        // other builds show it.
        if (PPPGameConfig.strIOSBundleID.StartsWith("veldaria") && !PPP.isEditor())
        {
            label.gameObject.SetActive(false);

        }
        else
        {
            label.gameObject.SetActive(true);
        }

    }

    public static void openCamera(string strID, VideoPlayerPC.CMD_VIDEO info)
    {
        //显示子画面
        for (int i = 0; i < MonitorGridVideo.Instance.transform.childCount; i++)
        {
            // A camera whose ID matches an open tile is not opened a second time; a dialog reports
            // it instead.
            VideoPlayerPC video = MonitorGridVideo.Instance.transform.GetChild(i).GetComponent<VideoPlayerPC>();
            if (video && strID.Equals(video.strCameraID))
            {
                DialogMgr.instance.PushDialogImmediately(UIDialog.SingleBtnDialog, "该监控画面已打开");
                return;
            }
        }
        // With an http root the URL becomes root + "/mag/hls/" + UUID + "/1/live.m3u8". With an
        // rtsp root, the literal text IP in the root is replaced by the camera's IP. Any other
        // root is used unchanged.
        string str = VideoPlayerPC.strVideoUrlRoot;
        if (str.StartsWith("http"))
        {
            str = str + "/mag/hls/" + info.strUUID + "/1/live.m3u8";
        }

        else if (str.StartsWith("rtsp"))
        {
            str = str.Replace("IP", info.strIP);
        }

        // Undoes the hiding done by the add button: activates the grid and restores its scale.
        MonitorGridVideo.Instance.gameObject.SetActive(true);
        MonitorGridVideo.Instance.transform.localScale = Vector3.one;
        // The count includes the add button, so a tile is added only while fewer than six tiles
        // exist.
        if (MonitorGridVideo.Instance.transform.childCount <= MonitorGridVideo.MAX_VIDEO)
        {
            var tempObj = PPPPool.CreateNoCache("Monitor/VideoPlayerPC", MonitorGridVideo.Instance.transform, true);
            // Moving the button last keeps it after the new tile in the grid order.
            MonitorGridVideo.Instance.btnAddVideo.transform.SetAsLastSibling();
            VideoPlayerPC script = PPPUIBase.addScript(tempObj, "VideoPlayerPC") as VideoPlayerPC;

            script.strPath = str;
            script.strCameraID = strID;
            // The caption shows whether this ID is saved, and VideoPlayerPC reads that caption to
            // decide whether its button adds or removes the ID.
            if (SaveDataLocal.Instance.saveData.listCameraIDYuShe.Contains(strID))
            {
                script.txtBtnYuShe.text = "取消预设";
            }
            else
            {
                script.txtBtnYuShe.text = "预设";
            }
            script.play();
        }

        MonitorGridVideo.Instance.setBtnAdd();

        // Hides the models so the grid can be seen; the add button shows them again.
        PPP.showModel(false, "Model");
        PPP.showModel(false, "Windows");

        PPPCameraControl cameraControl = Camera.main.GetComponent<PPPCameraControl>();
        // Stops any auto-rotation of the main camera while video is on screen.
        if (cameraControl.isAutoRotate)
        {
            cameraControl.isAutoRotate = false;
        }
    }

}

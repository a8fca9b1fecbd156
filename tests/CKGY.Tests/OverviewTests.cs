/*
 * Exercises the overview scene xiaoquScene: its buttons, camera orbit and fly-through, the
 * elevator view, the building-type dialog, the camera markers, and the grid of video tiles with
 * saved presets. The constructor builds the scene's UI tree and 3D models from name:Component
 * specs, registers the dialog and tile prefabs, sets a one-camera monitor list and loads the
 * scene. Scene, Ui, Grid and Tiles are looked up again on every use, so they follow scene loads
 * and tiles being created or destroyed.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class OverviewTests : World
{
    public OverviewTests()
    {
        // Each entry is path:Components, with / for children and commas between several components
        // on one object. An entry without a colon makes a bare object.
        Scenes.AddScene("xiaoquScene", "UIRootXiaoQu:UIRootXiaoQu", "btnFujinLouPan:Button btnLouXingXuanze:Button " +
            "btnManYou:Button btnFuwei:Button btnBack:Button btnWuYe:Button btnOpenGSJJ:Button btnDianTi:Button " +
            "imgDianTi1:Image imgDianTi2:Image imgDianTi3:Image MonitorInfoPanel:MonitorInfoPanel " +
            "MonitorInfoPanel/txtName:Text MonitorInfoPanel/txtDetail:Text MonitorInfoPanel/txtUUID:Text " +
            "MonitorInfoPanel/txtIP:Text MonitorGridVideo:MonitorGridVideo,GridLayoutGroup MonitorGridVideo/btnAddVideo:Button", () =>
        {
            // The fly-through camera is the first child of objCamerasAni. It gets a controller
            // with a single 5-second clip and starts hidden, and the fly-through test's timings
            // depend on that length.
            GameObject fly = Scenes.Tree("objCamerasAni", "cameraXiaoQuManYou:Camera,Animator,CameraXiaoQuAniFun").transform.GetChild(0).gameObject;
            fly.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { new AnimationClip { length = 5 } } };
            fly.SetActive(false);
            Scenes.Tree("gaolou", "gaolou");
            Scenes.Tree("Model", "objSheXiangTou/F101/txtBianHao:TextMesh objSheXiangTou/F102/txtBianHao:TextMesh " +
                "objDianTi objTouMingLou objGaoLou").transform.Find("objDianTi").gameObject.SetActive(false);
            GameObject cam = Scenes.Tree("cam:Camera");
            cam.tag = "MainCamera";
            // The main camera starts 20 up and 80 back. The orbit test measures drift from this
            // point.
            cam.transform.position = new Vector3(0, 20, -80);
        });
        Scenes.AddPrefab("Monitor/VideoPlayerPC", "btnMax:Button,Image btnClose:Button btnYuShe:Button txtBtnYuShe:Text " +
            "rawImage:RawImage player:UniversalMediaPlayer objLoading");
        Scenes.AddPrefab("Prefabs2D/FuJinLouPanDialog", "btnClose:Button");
        Scenes.AddPrefab("Prefabs2D/GongSiJianJieDialog", "btnClose:Button");
        Player.AddPrefab("Prefabs2D/ShouYeLouXingXuanZeDialog", () =>
        {
            GameObject go = Scenes.Tree("ShouYeLouXingXuanZeDialog", "btnClose:Button" +
                string.Concat(Enumerable.Range(0, 4).Select(i => $" lx{i}:Toggle hx{i}:Toggle hx{i}/Label:Text")));
            Toggle[] Get(string s) => Enumerable.Range(0, 4).Select(i => go.transform.Find(s + i).GetComponent<Toggle>()).ToArray();
            var d = go.AddComponent<ShouYeLouXingXuanZeDialog>();
            d.arrTogLouXing = Get("lx");
            d.arrTogHuXing = Get("hx");
            return go;
        });
        // The first line is the stream server root. Each later line is ID_uuid_name_ip, so F101
        // gets uuid u1 and name 东门.
        VideoPlayerPC.strMonitorSet = "http://127.0.0.1:5180\nF101_u1_东门_127.0.0.1";
        Player.LoadFirstScene("xiaoquScene");
        Player.Frame();
    }

    static string Scene => SceneManager.GetActiveScene().name;
    static UIRootXiaoQu Ui => Object.FindObjectOfType<UIRootXiaoQu>();
    static MonitorGridVideo Grid => MonitorGridVideo.Instance;
    static VideoPlayerPC[] Tiles => Grid.GetComponentsInChildren<VideoPlayerPC>();

    [Fact]
    public void OverviewButtonsOpenDialogsScenesAndQuit()
    {
        Scenes.AddScene("WuYeScene", "w");
        Scenes.AddScene("louZhanshiScene", "l");
        LoadRooms();
        Click("UIRootXiaoQu/btnFujinLouPan");
        Assert.NotNull(Object.FindObjectOfType<FuJinLouPanDialog>());
        Click("UIRootXiaoQu/btnOpenGSJJ");
        Assert.NotNull(Object.FindObjectOfType<GongSiJianJieDialog>());
        Click("UIRootXiaoQu/btnBack");
        // The overview's back button is expected to request quitting the application.
        Assert.True(Player.quitRequested);
        Click("UIRootXiaoQu/btnWuYe");
        Wait(() => Scene == "WuYeScene");
        // backScene returns to the scene recorded when WuYeScene was opened.
        SceneLoading.backScene();
        Wait(() => Scene == "xiaoquScene");
        // One frame lets the reloaded overview start before its building model is clicked.
        Player.Frame();
        // Sending OnMouseUpAsButton to the building model acts as a click on it, which must open
        // louZhanshiScene.
        Player.SendMessage(Find("gaolou/gaolou"), "OnMouseUpAsButton");
        Wait(() => Scene == "louZhanshiScene");
    }

    [Fact]
    public void OrbitResetFlyThroughAndElevator()
    {
        Transform cam = Camera.main.transform, fly = Find("objCamerasAni").transform.GetChild(0);
        var control = cam.GetComponent<PPPCameraControl>();
        Vector3 start = cam.position;
        Player.RunFor(1);
        // The camera is expected to orbit by itself, moving more than 5 units from its start
        // within one second.
        Assert.True(Vector3.Distance(cam.position, start) > 5);
        Click("UIRootXiaoQu/btnFuwei");
        // Reset eases the camera back. 1.5 units is the tolerance for it arriving home.
        Wait(() => Vector3.Distance(cam.position, start) < 1.5f);
        Click("UIRootXiaoQu/btnManYou");
        Assert.False(control.isAutoRotate);
        // The fly-through animator is expected to start about a second after the press, so 1.1
        // seconds is just past that.
        Player.RunFor(1.1f);
        Animator animator = fly.GetComponent<Animator>();
        Assert.True(animator.enabled);
        // The clip gets an EndEvent animation event, which ends the fly-through when the 5-second
        // clip finishes.
        Assert.Equal("EndEvent", animator.runtimeAnimatorController.animationClips[0].events[0].functionName);
        // A second press while flying cancels it: the camera is hidden, orbit resumes and the
        // animator stops.
        Click("UIRootXiaoQu/btnManYou");
        Assert.False(fly.gameObject.activeSelf);
        Assert.True(control.isAutoRotate);
        Assert.False(animator.enabled);
        Click("UIRootXiaoQu/btnManYou");
        Player.RunFor(1.1f);
        Assert.True(animator.enabled);
        // 1.1 + 4.8 = 5.9 seconds after the press, the 5-second clip that began near the 1-second
        // mark is not yet over, so the camera still shows. The Wait then sees the end event hide
        // it and restore orbit.
        Player.RunFor(4.8f);
        Assert.True(fly.gameObject.activeSelf);
        Wait(() => !fly.gameObject.activeSelf);
        Assert.True(control.isAutoRotate);
        Click("UIRootXiaoQu/btnDianTi");
        Player.RunFor(0.5f);
        Assert.False(Ui.objGaoLou.activeSelf);
        Assert.True(Ui.objDianTi.activeSelf);
        // Half a second after the press, the elevator view has replaced the tower, with imgDianTi1
        // at zero x scale and imgDianTi3 hidden.
        Assert.Equal(0, Ui.imgDianTi1.transform.localScale.x);
        Assert.False(Ui.imgDianTi3.gameObject.activeSelf);
    }

    [Fact]
    public void BuildingTypeTogglesShowTheirLayouts()
    {
        Click("UIRootXiaoQu/btnLouXingXuanze");
        var d = Object.FindObjectOfType<ShouYeLouXingXuanZeDialog>();
        // The toggles are clicked in the order 2, 0, 1, 3, and the expected list follows that
        // order. Each entry joins the labels of the layout toggles left active, so a type shows
        // two or four layouts.
        Assert.Equal(new[] { "A户型  268㎡,B户型  308㎡", "A户型  92㎡,B户型  77㎡,C户型  104㎡,D户型  187㎡",
            "A户型  168㎡,B户型  208㎡,C户型  256㎡,D户型  297㎡", "A户型  368㎡,B户型  408㎡" }, new[] { 2, 0, 1, 3 }.Select(i =>
        {
            Player.Click(d.arrTogLouXing[i].gameObject);
            return string.Join(",", d.arrTogHuXing.Where(t => t.gameObject.activeSelf).Select(t => t.GetComponentInChildren<Text>().text));
        }).ToArray());
        d.btnClose.onClick.Invoke();
        Player.Frame();
        // A destroyed Unity object compares equal to null, which is how closing is checked.
        Assert.True(d == null);
    }

    [Fact]
    public void MarkersInTheListOpenStreamTiles()
    {
        GameObject f101 = Find("Model/objSheXiangTou/F101");
        Assert.Equal("东门", f101.GetComponentInChildren<TextMesh>().text);
        // F102 is absent from the monitor list, so its marker is hidden and Find is expected to
        // return null.
        Assert.Null(Find("Model/objSheXiangTou/F102"));
        Player.SendMessage(f101, "OnMouseEnter");
        MonitorInfoPanel p = MonitorInfoPanel.Instance;
        // Hovering fills the info panel from the parsed entry: name, detail, uuid and IP, in that
        // order.
        Assert.Equal(("F101", "东门", "u1", "127.0.0.1"), (p.txtName.text, p.txtDetail.text, p.txtUUID.text, p.txtIP.text));
        Player.SendMessage(f101, "OnMouseExit");
        Assert.False(MonitorInfoPanel.Instance.gameObject.activeSelf);
        // The panel shows while the button is held and hides on release.
        Player.SendMessage(f101, "OnMouseDown");
        Assert.True(p.gameObject.activeSelf);
        Player.SendMessage(f101, "OnMouseUp");
        Assert.False(p.gameObject.activeSelf);
        Player.SendMessage(f101, "OnMouseUpAsButton");
        // Opening the same camera twice still leaves one tile and brings up a message dialog
        // instead.
        Player.SendMessage(f101, "OnMouseUpAsButton");
        Assert.Equal("该监控画面已打开", Object.FindObjectOfType<SingleBtnDialog>().txtMsg.text);
        VideoPlayerPC tile = Tiles.Single();
        // The stream path is the server root followed by /mag/hls/, the uuid and /1/live.m3u8.
        Assert.Equal("http://127.0.0.1:5180/mag/hls/u1/1/live.m3u8", tile.player.Path);
        // While a tile is open, the 3D model is gone and the camera stops orbiting.
        Assert.Null(Find("Model"));
        Assert.False(Camera.main.GetComponent<PPPCameraControl>().isAutoRotate);
        Vector2 cell = Grid.getGrid().cellSize;
        Player.Click(tile.btnMax.gameObject);
        // Maximising gives the tile a cell three columns wide and two rows high and hides the add
        // button. Pressing again restores both.
        Assert.Equal(new Vector2(cell.x * 3, cell.y * 2), Grid.getGrid().cellSize);
        Assert.False(Grid.btnAddVideo.gameObject.activeSelf);
        Player.Click(tile.btnMax.gameObject);
        Assert.Equal(cell, Grid.getGrid().cellSize);
        Assert.True(Grid.btnAddVideo.gameObject.activeSelf);
        Player.Click(tile.btnYuShe.gameObject);
        // The preset button saves the camera ID into savedata.json.
        Assert.Contains("F101", File.ReadAllText(Path.Combine(Player.persistentDataPath, "savedata.json")));
        Player.Click(tile.btnClose.gameObject);
        // Closing the last tile hides the grid and brings the model back.
        Assert.False(Grid.gameObject.activeSelf);
        Assert.NotNull(Find("Model"));
        // onClickYuShe reopens the saved F101 as a tile whose button now reads 取消预设. Pressing it
        // removes the preset again.
        Grid.onClickYuShe();
        tile = Tiles.Single();
        Assert.Equal("取消预设", tile.txtBtnYuShe.text);
        Player.Click(tile.btnYuShe.gameObject);
        Assert.Empty(SaveDataLocal.Instance.saveData.listCameraIDYuShe);
    }

    [Fact]
    public void InitDataReadsBomAndCrlfAndDropsBadLines()
    {
        GameObject f101 = Find("Model/objSheXiangTou/F101"), f102 = f101.transform.parent.Find("F102").gameObject;
        var markers = new List<GameObject> { f101, f102 };
        // A leading BOM and CRLF line ends must not leak into the root or the IP. Only markers
        // named in the list stay visible.
        VideoPlayerPC.initData("\uFEFFrtsp://127.0.0.1/IP\r\nF102_u2_d_127.0.0.1\r\n", markers);
        Assert.Equal("rtsp://127.0.0.1/IP", VideoPlayerPC.strVideoUrlRoot);
        Assert.Equal("127.0.0.1", VideoPlayerPC.dicMonitorID["F102"].strIP);
        Assert.False(f101.activeSelf);
        Assert.True(f102.activeSelf);
        Player.SendMessage(f102, "OnMouseUpAsButton");
        // With this root, the trailing IP placeholder is replaced by the camera's IP instead of
        // building the HLS path.
        Assert.Equal("rtsp://127.0.0.1/127.0.0.1", Tiles.Single().player.Path);
        // None of these lines is a usable root or a full entry. The previous root is kept, the
        // dictionary ends empty and every marker hides.
        VideoPlayerPC.initData("F101_u1\nF102_\nF103", markers);
        Assert.Equal("rtsp://127.0.0.1/IP", VideoPlayerPC.strVideoUrlRoot);
        Assert.Empty(VideoPlayerPC.dicMonitorID);
        Assert.False(f102.activeSelf);
    }

    [Fact]
    public void GridHoldsSixTilesAndPresetsKeepSix()
    {
        // One shared command with uuid u is enough, since the tiles differ only by camera ID.
        var info = new VideoPlayerPC.CMD_VIDEO { strUUID = "u" };
        for (int i = 1; i <= 5; i++)
        {
            MonitorItemTip.openCamera("C" + i, info);
        }
        // With five tiles the add button is still offered. Pressing it shrinks the grid to zero
        // scale and shows the model again so another marker can be picked.
        Player.Click(Grid.btnAddVideo.gameObject);
        Assert.Equal(Vector3.zero, Grid.transform.localScale);
        Assert.NotNull(Find("Model"));
        MonitorItemTip.openCamera("C6", info);
        MonitorItemTip.openCamera("C7", info);
        // Opening a camera restores the grid. The seventh open is dropped because six tiles is the
        // limit, and a full grid hides the add button.
        Assert.Equal(Vector3.one, Grid.transform.localScale);
        Assert.Equal(6, Tiles.Length);
        Assert.False(Grid.btnAddVideo.gameObject.activeSelf);
        List<string> presets = SaveDataLocal.Instance.saveData.listCameraIDYuShe;
        // Six presets are saved, which is already the limit.
        presets.AddRange(new[] { "C1", "C2", "C3", "C4", "F101", "C5" });
        Player.Click(Tiles[5].btnYuShe.gameObject);
        // Adding C6 drops the oldest entry, C1, so the list stays at six in order.
        Assert.Equal(new[] { "C2", "C3", "C4", "F101", "C5", "C6" }, presets);
        Player.Click(Tiles[2].btnYuShe.gameObject);
        // Tile 2 is C3, already in the list, so a message appears and nothing is added.
        Assert.Equal("已存在相同的预设监控", Object.FindObjectOfType<SingleBtnDialog>().txtMsg.text);
        Assert.Equal(6, presets.Count);
        Grid.onClickYuShe();
        VideoPlayerPC max = Tiles.Single();
        // Of the six presets only F101 is in the monitor list, and it comes back as the only tile.
        Assert.Equal("F101", max.strCameraID);
        MonitorItemTip.openCamera("C1", info);
        Player.Click(max.btnMax.gameObject);
        // Closing a maximised tile must clear its maximised flag and leave the other tile, C1, in
        // the grid.
        Player.Click(max.btnClose.gameObject);
        Assert.Equal("C1", Tiles.Single().strCameraID);
        Assert.False(max.isCurrentMax);
        for (int i = 2; i <= 6; i++)
        {
            MonitorItemTip.openCamera("C" + i, info);
        }
        // With no presets, onClickYuShe removes all six tiles and offers the add button again.
        presets.Clear();
        Grid.onClickYuShe();
        Assert.Empty(Tiles);
        Assert.True(Grid.btnAddVideo.gameObject.activeSelf);
    }
}

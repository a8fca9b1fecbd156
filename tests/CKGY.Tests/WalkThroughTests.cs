/*
 * Drives the walk-through, 7-16, comparison, property and decoration scenes through stubbed scene
 * trees and prefabs. The tests click buttons and assert camera moves, material changes, panel
 * visibility and the next active scene. Each test registers its scenes and prefabs, loads the
 * first scene, and then steps frames or waits for a condition before asserting.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WalkThroughTests : World
{
    /// <summary>
    /// The camera should hold this position both after the opening move and after the tour returns.
    /// Unity's Vector3 == treats it as an approximate match.
    /// </summary>
    static readonly Vector3 overview = new Vector3(-1.22f, 7.2f, -1.95f);

    [Fact]
    public void WalkThroughToursTheWaypointsChangesTheFloorAndReturns()
    {
        Scenes.AddScene("manyouScene", "UIRootManYou:UIRootManYou", "btnReturn:Button btnFengGe:Button btnBack:Button", () =>
        {
            Scenes.Tree("CZ_RCGY_Manyou_17_22_Tianhuaban");
            var floor = new GameObject("_rishi_01_floor:pC");
            floor.transform.SetParent(Scenes.Tree("manyouObj", "CZ_RCGY_Manyou_17_22_PZ_Dimian").transform.GetChild(0), false);
            floor.AddComponent<MeshRenderer>().sharedMaterial = Resources.Load<Material>("floor");
            var cam = Scenes.Tree("Camera:CameraManyou", "guide").GetComponent<CameraManyou>();
            // Pos1 and Pos2 are the waypoints the tour below waits for the camera to reach, in
            // this order.
            cam.Pos1 = new Vector3(1, 2, 3);
            cam.Pos2 = new Vector3(4, 5, 6);
        });
        Player.AddPrefab("Prefabs2D/XuanZeZhuangXiuDialog", () =>
        {
            var go = Scenes.Tree("XuanZeZhuangXiuDialog", "btnClose:Button c0:Toggle c1:Toggle c2:Toggle c3:Toggle");
            var dialog = go.AddComponent<XuanZeZhuangXiuDialog>();
            // Style and type get empty arrays, so only the toggles c0 to c3, found with inactive
            // ones included, fill the colour array.
            dialog.arrTogStyle = dialog.arrTogType = new Toggle[0];
            dialog.arrTogColor = go.GetComponentsInChildren<Toggle>(true);
            return go;
        });
        Player.AddScene("7-16Scene", null);
        Player.AddScene("xiaoquScene", null);
        Player.LoadFirstScene("manyouScene");
        // After 1.1 of running, the opening move must be finished: the camera is at the overview
        // with rotation (90, -90, 0), the roof is raised to 40 and the camera's first child is
        // hidden.
        Player.RunFor(1.1f);
        Transform cam = Find("Camera").transform, roof = Find("CZ_RCGY_Manyou_17_22_Tianhuaban").transform;
        Assert.True(cam.position == overview && cam.rotation == Quaternion.Euler(90, -90, 0) && roof.position.y == 40);
        Assert.False(cam.GetChild(0).gameObject.activeSelf);

        // ResertPos puts the camera at the origin at once. The tour then passes Pos1 and then
        // Pos2, where the roof must be at 8.66 to three decimals, and finally goes back to the
        // overview with the roof at 40.
        cam.GetComponent<CameraManyou>().ResertPos();
        Assert.Equal(Vector3.zero, cam.position);
        Wait(() => cam.position == new Vector3(1, 2, 3));
        Wait(() => cam.position == new Vector3(4, 5, 6));
        Assert.Equal(8.66f, roof.position.y, 3);
        Wait(() => cam.position == overview && roof.position.y == 40);

        Click("UIRootManYou/btnFengGe");
        // Reading material rather than sharedMaterial checks the renderer's own instance. Each
        // pair names the texture that toggle must apply.
        foreach (var (tog, tex) in new[] { ("c0", "diban1"), ("c1", "diban2"), ("c2", "dizhuan1"), ("c3", "dizhuan2") })
        {
            Player.Click(Find("DialogMgr/XuanZeZhuangXiuDialog(Clone)/" + tog));
            Assert.Equal(tex, GameObject.Find("_rishi_01_floor:pC").GetComponent<MeshRenderer>().material.mainTexture.name);
        }

        // btnBack leads to xiaoquScene and btnReturn to 7-16Scene. The walk-through scene is
        // loaded again in between because the first click left it.
        Click("UIRootManYou/btnBack");
        Player.Frame();
        Assert.Equal("xiaoquScene", SceneManager.GetActiveScene().name);
        Player.LoadFirstScene("manyouScene");
        Click("UIRootManYou/btnReturn");
        Player.Frame();
        Assert.Equal("7-16Scene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SevenSixteenSceneColoursTheBoxesResetsTheCameraAndOpensTheDialogAndScenes()
    {
        Player.AddScene("7-16Scene", () =>
        {
            var root = Scenes.Tree("UIRoot:UIRoot7_16Scene", "dialogMgr:DialogMgr hezi01:MeshRenderer hezi02:MeshRenderer hezi03:MeshRenderer hezi04:MeshRenderer");
            foreach (MeshRenderer r in root.GetComponentsInChildren<MeshRenderer>())
            {
                r.sharedMaterial = Resources.Load<Material>("box");
            }
            Scenes.Tree("Canvas:ButtonManger2", "btnReturn:Button btnHuxingDuibi:Button btnShoumai:Button btnHuanYuan:Button");
            GameObject cam = Scenes.Tree("Main Camera:Camera,Animator");
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(1, 2, 3);
        });
        Scenes.AddPrefab("Prefabs2D/HuXingXuanZeDialog", "btnClose:Button");
        Player.AddScene("louZhanshiScene", null);
        Player.AddScene("manyouScene", null);
        Player.LoadFirstScene("7-16Scene");
        Player.Frame();
        // After the first frame, every box must show the same grey, read through each renderer's
        // material.
        Assert.All(Find("UIRoot").GetComponentsInChildren<MeshRenderer>(), r => Assert.Equal(new Color(0.22745098f, 0.22745098f, 0.22745098f), r.material.color));

        Transform cam = Camera.main.transform;
        // The camera is moved and turned first so that btnHuanYuan's reset to (1, 2, 3) with
        // identity rotation, and its Animator being switched off, can be seen.
        cam.position = new Vector3(7, 7, 7);
        cam.rotation = Quaternion.Euler(0, 90, 0);
        Click("Canvas/btnHuanYuan");
        Assert.True(cam.position == new Vector3(1, 2, 3) && cam.rotation == Quaternion.identity);
        Assert.False(cam.GetComponent<Animator>().enabled);

        Click("Canvas/btnHuxingDuibi");
        // Closing the dialog must leave dialogMgr without children once a frame has passed.
        Click("UIRoot/dialogMgr/HuXingXuanZeDialog(Clone)/btnClose");
        Player.Frame();
        Assert.Equal(0, Find("UIRoot/dialogMgr").transform.childCount);

        // btnReturn goes to louZhanshiScene. 7-16Scene is reloaded before btnShoumai, and its
        // switch to manyouScene is waited for rather than expected after one frame.
        Click("Canvas/btnReturn");
        Player.Frame();
        Assert.Equal("louZhanshiScene", SceneManager.GetActiveScene().name);
        Player.LoadFirstScene("7-16Scene");
        Player.Frame();
        Click("Canvas/btnShoumai");
        Wait(() => SceneManager.GetActiveScene().name == "manyouScene");
    }

    [Fact]
    public void CompareAndPropertyScenesOpenTheTourOrReturnClearingTheComparedLayout()
    {
        Scenes.AddScene("HuXingBiJiaoScene", "UIRoot:UIRootHuXingBiJiao", "btnReturn:Button btnShoumai1:Button btnShoumai2:Button");
        Scenes.AddScene("WuYeScene", "UIRoot:UIRootWuYe", "btnReturn:Button");
        foreach (string name in new[] { "manyouScene", "7-16Scene", "xiaoquScene" })
        {
            Player.AddScene(name, null);
        }
        // Each row gives a scene, the button clicked in it and the scene it must lead to.
        foreach (var (scene, button, to) in new[] { ("HuXingBiJiaoScene", "btnShoumai1", "manyouScene"),
            ("HuXingBiJiaoScene", "btnShoumai2", "manyouScene"), ("HuXingBiJiaoScene", "btnReturn", "7-16Scene"), ("WuYeScene", "btnReturn", "xiaoquScene") })
        {
            Player.LoadFirstScene(scene);
            // strHuXing is set before every click so that each row starts from the same value.
            // btnReturn must clear it, while the btnShoumai buttons must keep it.
            DATA_DEFINE.dataHouseBiJiao.strHuXing = "A";
            Click("UIRoot/" + button);
            Wait(() => SceneManager.GetActiveScene().name == to);
            Assert.Equal(button == "btnReturn" ? "" : "A", DATA_DEFINE.dataHouseBiJiao.strHuXing);
        }
    }

    [Fact]
    public void DecorationSectionsFoldAndBrandPanelsFollowTheClickedItem()
    {
        string[] sections = { "objJiaju", "objJiadian", "objyinzhuang", "objruanzhuang" };
        // For each section, the spec adds a RectTransform with a btnXiala button and two children,
        // a and b, under its own Viewport/Content. These follow the two brand panels and an item
        // with imgChuang and imgKongTiao.
        string spec = "pp1 pp2 item:ZhuangxiuItem item/imgChuang item/imgKongTiao " + string.Join(" ", sections.Select(s =>
            $"Viewport/Content/{s}:RectTransform Viewport/Content/{s}/btnXiala:Button Viewport/Content/{s}/Viewport/Content/a Viewport/Content/{s}/Viewport/Content/b"));
        Player.AddScene("zhuangxiu", () =>
        {
            Transform root = Scenes.Tree("ZhuangXiu:ZhuangXiuDialog", spec).transform;
            var item = root.Find("item").GetComponent<ZhuangxiuItem>();
            item.ZhuangxiuPingPaiItem = root.Find("pp1").gameObject;
            item.ZhuangxiuPingPaiItem2 = root.Find("pp2").gameObject;
        });
        Player.LoadFirstScene("zhuangxiu");
        Player.Frame();
        foreach (string s in sections)
        {
            Transform section = Find("ZhuangXiu/Viewport/Content/" + s).transform;
            // The first click must hide a and b and shrink the section to 40 high; the second must
            // show them again at 240.
            foreach (bool open in new[] { false, true })
            {
                Click("ZhuangXiu/Viewport/Content/" + s + "/btnXiala");
                Assert.True(section.Find("Viewport/Content/a").gameObject.activeSelf == open && section.Find("Viewport/Content/b").gameObject.activeSelf == open);
                Assert.Equal(open ? 240 : 40, ((RectTransform)section).rect.height);
            }
        }
        GameObject pp1 = Find("ZhuangXiu/pp1"), pp2 = Find("ZhuangXiu/pp2");
        // Cases run in order on shared panels: imgKongTiao shows only pp2, imgChuang only pp1, and
        // a click on the item itself hides both.
        foreach (var (child, show1, show2) in new[] { ("imgKongTiao", false, true), ("imgChuang", true, false), ("", false, false) })
        {
            Player.Click(Find("ZhuangXiu/item" + (child == "" ? "" : "/" + child)));
            Assert.True(pp1.activeSelf == show1 && pp2.activeSelf == show2, child);
        }
    }
}

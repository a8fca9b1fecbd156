/*
 * Drives the building scene end to end: each test registers the scene and its dialog prefabs with
 * Scenes and Player and loads it. It then acts through SendMessage, button events and frame runs,
 * checking texts, room material names, the one-shot audio and the state kept in DATA_DEFINE.
 * OpenBuilding does the set-up both tests share, and Glass and Tap read or click one room object
 * by its floor-room name. AddRepairPrefabs is internal so other test classes can register the same
 * repair dialogs.
 */
using System.Collections.Generic;
using System.Linq;
using CKGY.Models;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BuildingTests : World
{
    /// <summary>" a:T b:T" for the names given.</summary>
    internal static string Of(string type, string names)
    {
        // Example: Of("Text", "a b") turns "a b" into "a:Text b", then adds the leading space and
        // the last suffix, giving " a:Text b:Text"; a doubled space would give an empty name, as "
        // a:Text :Text b:Text".
        return " " + names.Replace(" ", ":" + type + " ") + ":" + type;
    }

    internal static void AddRepairPrefabs()
    {
        Scenes.AddPrefab("Prefabs2D/WeiXiuOneRoomDialog", "txtShiHao:Text horContent btnClose:Button");
        Scenes.AddPrefab("Prefabs2D/ItemWeiXiuRoom", "imgBaoXiuZhaoPian:Image btnWeiXiu:Button" +
            Of("Text", "txtBaoXiuShiJian txtWeiXiuJinDu txtJinDuMiaoShu txtBaoXiuMiaoShu txtWeiXiuJinE"));
        Player.AddPrefab("Prefabs2D/WeiXiuXinXiDialog", () =>
        {
            GameObject go = Scenes.Tree("WeiXiuXinXiDialog", "dropdownWeiXiuJinDu:Dropdown" +
                Of("Text", "txtShiHao txtBaoXiuDate txtBaoXiuMiaoShu txtWanChengRiQi txtWanChengMiaoShu txtBXPhoneNum txtWXPhoneNum txtWXName") +
                Of("Image", "imgBaoXiuZhaoPian imgWanChengZhaoPian") + Of("InputField", "inputJinDuMiaoShu inputWeiXiuJingE") + Of("Button", "btnQueRen btnClose"));
            // The options are added in the factory because the Dropdown value setter ignores every
            // change while the list is empty; with these two options, the test's value = 1 stays
            // index 1 after clamping.
            go.GetComponentInChildren<Dropdown>().AddOptions(new List<string> { "维修计划", "维修完成" });
            return go;
        });
    }

    static UIRootLouZhanShi OpenBuilding()
    {
        LoadRooms();
        Scenes.AddScene("louZhanshiScene", "UIRootLouZhanShi:UIRootLouZhanShi",
            "btnReturn:Button btnOpenGSJJ:Button txtInfo:Text txtUserInfo:Text txtWeiXiuInfo:RectTransform,Text", () =>
        {
            // This builds one MeshRenderer per room in DATA_DEFINE.listData, named floor-room
            // under gaolou, so a room with dwLouCeng 3 and dwShiHao 2 becomes Model/gaolou/3-2,
            // the path Glass and Tap use. It runs when the scene loads, after the LoadRooms call
            // above.
            Scenes.Tree("Model", string.Concat(DATA_DEFINE.listData.Select(r => " gaolou/" + r.dwLouCeng + "-" + r.dwShiHao + ":MeshRenderer")));
            foreach (string name in new[] { "btnCKGY", "btnRCGY", "btnZCGY", "btnFWSZCGY" })
            {
                Scenes.Tree(name);
            }
        });
        Scenes.AddPrefab("Prefabs2D/RoomDataDialog", "btnClose:Button btnRZ:Button txtRoomData:Text");
        AddRepairPrefabs();
        Player.LoadFirstScene("louZhanshiScene");
        Player.Frame();
        return Object.FindObjectOfType<UIRootLouZhanShi>();
    }

    static string Glass(string room)
    {
        return Find<MeshRenderer>("Model/gaolou/" + room).sharedMaterial?.name;
    }

    static void Tap(string room)
    {
        Player.SendMessage(Find("Model/gaolou/" + room), "OnMouseUpAsButton");
    }

    [Fact]
    public void BuildingShowsStatesRepairsAndTenantAndOpensTheTypeScene()
    {
        UIRootLouZhanShi ui = OpenBuilding();
        Scenes.AddScene("SceneRoom", "x");
        // The count comes from the data rather than a fixed number, so the summary check follows
        // whatever states the room list holds.
        int rented = DATA_DEFINE.listData.Count(r => r.state == ROOM_STATE.出租);
        Assert.Equal("实时租赁信息\n总数: 16套\n已租: " + rented + "套", ui.txtInfo.text);
        Assert.Equal(new[] { "glass2", "glass1", "glass3" }, new[] { "3-1", "3-2", "4-1" }.Select(Glass));
        // the 5 s poll: 7-2's finished repair, the notice and the alert
        Wait(() => Glass("7-2") == "glass5" && ui.txtWeiXiuInfo.text.Contains("702：已修好\n"));
        Assert.Equal("weixiu", Find<AudioSource>("One shot audio").clip.name);
        Tap("3-2");
        Assert.Equal("示例城区公寓1号楼3层2室", Object.FindObjectOfType<RoomDataDialog>().txtRoomData.text);
        Assert.Equal("租赁人: 租户2\n入住时间: 2024/3/1\n联系电话: 13800000002", ui.txtUserInfo.text);
        Tap("3-1");
        Assert.Equal("", ui.txtUserInfo.text);
        // The test removes the alert object and clears dicRoomIDListDate, then waits until the
        // dictionary is filled again. The Null check after that shows the refill did not create
        // the one-shot audio again.
        Object.Destroy(Find("One shot audio"));
        ui.dicRoomIDListDate = null;
        Wait(() => ui.dicRoomIDListDate != null);
        Assert.Null(Find("One shot audio"));
        Player.SendMessage(Find("btnZCGY"), "OnMouseUpAsButton");
        Wait(() => SceneManager.GetActiveScene().name == "SceneRoom");
        Assert.Equal(ROOM_TYPE.ZONG_CAI_GONG_YU, DATA_DEFINE.dataHouse.strType);
        foreach (var (b, type) in new[] { ("btnCKGY", ROOM_TYPE.CHUANG_KE_GONG_YU), ("btnRCGY", ROOM_TYPE.REN_CAI_GONG_YU), ("btnFWSZCGY", ROOM_TYPE.FU_WU_SHI_ZONG_CAI_GONG_YU) })
        {
            // Each remaining button is tried on a fresh load of the building scene, since the
            // previous click left SceneRoom active.
            Player.LoadFirstScene("louZhanshiScene");
            Player.Frame();
            Player.SendMessage(Find(b), "OnMouseUpAsButton");
            Assert.Equal(type, DATA_DEFINE.dataHouse.strType);
        }
    }

    [Fact]
    public void SavingARepairWithANewStateStoresItRecoloursAndIsPushed()
    {
        var errors = new List<string>();
        // Error logs are collected because the saved state name and the image failure message are
        // both expected among them below; the handler is removed in finally so later tests do not
        // feed this list.
        Application.LogCallback log = (msg, trace, type) => { if (type == LogType.Error) errors.Add(msg); };
        Application.logMessageReceived += log;
        try
        {
            OpenBuilding();
            // Waiting for glass4 first means the later change to glass5 can only come from the
            // save.
            Wait(() => Glass("3-2") == "glass4");
            Tap("3-2");
            Object.FindObjectOfType<RoomDataDialog>().btnRZ.onClick.Invoke();
            Wait(() => Object.FindObjectOfType<ItemWeiXiuRoom>() != null);
            ItemWeiXiuRoom item = Object.FindObjectOfType<ItemWeiXiuRoom>();
            Assert.Equal("302室", Object.FindObjectOfType<WeiXiuOneRoomDialog>().txtShiHao.text);
            Assert.Equal(("2024/05/06", "维修计划", "卫生间水龙头漏水"), (item.txtBaoXiuShiJian.text, item.txtWeiXiuJinDu.text, item.txtBaoXiuMiaoShu.text));
            Wait(() => item.imgBaoXiuZhaoPian.sprite != null);
            item.btnWeiXiu.onClick.Invoke();
            WeiXiuXinXiDialog dlg = Object.FindObjectOfType<WeiXiuXinXiDialog>();
            Assert.Equal(("王师傅", "13900000001", "暂未完成", "卫生间水龙头漏水", "已安排师傅上门", "0"), (dlg.txtWXName.text, dlg.txtWXPhoneNum.text,
                dlg.txtWanChengRiQi.text, dlg.txtBaoXiuMiaoShu.text, dlg.inputJinDuMiaoShu.text, dlg.inputWeiXiuJingE.text));
            dlg.dropdownWeiXiuJinDu.value = 1;
            dlg.inputJinDuMiaoShu.text = "换了阀门";
            dlg.inputWeiXiuJingE.text = "88";
            dlg.btnQueRen.onClick.Invoke();
            Assert.True(Player.RunUntil(() => Glass("3-2") == "glass5", 3)); // before the next 5 s poll
            Wait(() => errors.Contains("维修完成") && errors.Contains("图片下载失败****"));
            List<RepairInfo> saved = null;
            // Reads the requests back through the same callback API and waits for the callback.
            // The first entry must then hold the new state, the description and the price 88 as a
            // decimal.
            DATA_DEFINE.getRepairRequestList(list => saved = list);
            Wait(() => saved != null);
            Assert.Equal((REPAIR_STATE.维修完成, "换了阀门", 88m), (saved[0].state, saved[0].strDetailState, saved[0].iPrice));
        }
        finally
        {
            Application.logMessageReceived -= log;
        }
    }
}

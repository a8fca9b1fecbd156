/*
 * Covers the room browser SceneRoom and the rental flow that starts from it, against the room
 * server reached through PPPHttp. LoadRooms fills DATA_DEFINE.listData. OpenRooms builds the room
 * scene for one apartment type, with the floor dialog and the four rental dialogs, and OpenFloors
 * opens the floor list for the selected layout. Saved fetches the room list from the server again,
 * so a test can check what an action stored there as well as what changed locally. Rooms are shown
 * as floor and room joined, so floor 7 room 2 is 702.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CKGY.Models;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static BuildingTests;
using Object = UnityEngine.Object;

public class RoomTests : World
{
    static void AddRentalPrefabs()
    {
        // Of gives every space-separated name in its second argument the component type in its
        // first, as name:Type does in the other specs.
        Scenes.AddPrefab("Prefabs2D/XinXiQueRenDialog", "btnQueRen:Button btnClose:Button" + Of("Text", "txtFengGe txtShiHao txtJiaGe txtMianJi txtHuXing"));
        Scenes.AddPrefab("Prefabs2D/ZhuFangUserDialog", "btnClose:Button btnQueRen:Button text:Text" + Of("InputField", "inputName inputTYSHXYDM " +
            "inputLXFS inputLXDZ inputNianS inputYueS inputRiS inputNianE inputYueE inputRiE inputZLFY inputShui inputDian inputMeiQi inputDianTi inputWuYe inputTingChe"));
        Scenes.AddPrefab("Prefabs2D/SignDialog", "txtBiaoDan:Text imgQianMing:RawImage Content" + Of("Button", "btnZhiFu btnQuXiao btnQianMing"));
        Scenes.AddPrefab("Prefabs2D/ZhiFuDialog", "imgEeWeiMa:Image" + Of("Button", "btnClose btnQuXiao btnYiWanChen"));
    }

    /// <summary>SceneRoom for the type, with the floor dialog and the rental flow's prefabs.</summary>
    static UIRootRoom OpenRooms(string type)
    {
        LoadRooms();
        DATA_DEFINE.dataHouse = new Room { strType = type };
        // The Replace calls turn each amenity name into imgName with an Image and a child x. The
        // layout tests read whether that child is active.
        Scenes.AddScene("SceneRoom", "UIRootRoom:UIRootRoom", "layHuXing:VerticalLayoutGroup" + Of("Button", "btnReturn btnBack btnLouCen btnOpenGSJJ") +
            Of("Text", "txtPrice txtHuXingDetail txtMianJi txtStyle") + Of("Image", "WuXian DianShi KongTiao BingXiang XiShu MuYu CeSuo ChuiFengJi TuoXie ReShuiHu ChuFang")
            .Replace(" ", " img").Replace(":Image", ":Image/x"), () =>
        {
            Scenes.Tree("Main Camera:Camera").tag = "MainCamera";
            // There is one model per type and layout, and only the selected layout's model may
            // stay active.
            Scenes.Tree("Model", "人才工寓/A户型 人才工寓/B户型 总裁工寓/A户型");
        });
        Scenes.AddScene("xiaoquScene", "x");
        Player.AddPrefab("Prefabs2D/ItemHuXing", () => Scenes.Tree("ItemHuXing:Button", "txtHuXing:Text"));
        Scenes.AddPrefab("Prefabs2D/LouCengXuanZeDialog", "btnClose:Button lay:HorizontalLayoutGroup");
        Player.AddPrefab("Prefabs2D/ItemLouCeng", () => Scenes.Tree("ItemLouCeng:Button",
            Of("Text", "txtLouCeng txtPrice txtJiRenJian txtDaoQiDate txtRoomState") + Of("Image", "imgBg imgIsWeiXiu")));
        Scenes.AddPrefab(UIDialog.DoubleBtnDialog, "txtMsg:Text txtCancel:Text btnOK:Button btnCancel:Button");
        AddRentalPrefabs();
        Player.LoadFirstScene("SceneRoom");
        Player.Frame();
        return Object.FindObjectOfType<UIRootRoom>();
    }

    static ItemLouCeng[] OpenFloors(UIRootRoom ui)
    {
        ui.btnLouCen.onClick.Invoke();
        return Object.FindObjectOfType<LouCengXuanZeDialog>().lay.GetComponentsInChildren<ItemLouCeng>();
    }

    static T Top<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    /// <summary>The room as the server now has it.</summary>
    static Room Saved(uint floor, uint room)
    {
        List<Room> list = null;
        // The reply arrives asynchronously, so Wait runs frames until the callback has filled the
        // list.
        PPPHttp.get(DATA_DEFINE.strUrlGetRooms, new Dictionary<string, string>(), ret => list = JsonMapper.ToObject<List<Room>>(ret.strJsonContent));
        Wait(() => list != null);
        return list.Find(r => r.dwLouCeng == floor && r.dwShiHao == room);
    }

    [Fact]
    public void FloorRangesPerTypeAndRoomLookup()
    {
        // Floor ranges per type. An unknown type yields 0-0.
        Assert.Equal(new[] { "3-6", "7-16", "17-22", "23-32", "0-0" }, new[] { ROOM_TYPE.CHUANG_KE_GONG_YU, ROOM_TYPE.REN_CAI_GONG_YU,
            ROOM_TYPE.ZONG_CAI_GONG_YU, ROOM_TYPE.FU_WU_SHI_ZONG_CAI_GONG_YU, "x" }.Select(t =>
        {
            DATA_DEFINE.getMinMaxLouCeng(t, out uint min, out uint max);
            return min + "-" + max;
        }));
        LoadRooms();
        // getItem finds a room by floor and room number. Floor 3 room 3 does not exist.
        Assert.Equal(2, DATA_DEFINE.getItem(3, 2).ID);
        Assert.Null(DATA_DEFINE.getItem(3, 3));
        bool unknownSaved = false;
        // Updating a room with an unknown ID must neither add it on the server nor call back, even
        // after a second of frames.
        DATA_DEFINE.updateRoomInfo(new Room { ID = 999 }, () => unknownSaved = true);
        Assert.Null(Saved(3, 3));
        Player.RunFor(1);
        Assert.False(unknownSaved);
    }

    [Fact]
    public void LayoutsOfTheTypeShowPriceRangeDetailsIconsAndModel()
    {
        UIRootRoom ui = OpenRooms(ROOM_TYPE.REN_CAI_GONG_YU);
        Assert.Equal(new[] { "A户型", "B户型" }, ui.layHuXing.GetComponentsInChildren<ItemHuXing>().Select(i => i.txtHuXing.text));
        // A户型 is preselected (7-1 is room 1 of the lowest floor); its price spans every A户型 of the building
        Assert.Equal(("¥1800 ~ 8900", "168㎡", "现代简约", "两室一厅一卫"), (ui.txtPrice.text, ui.txtMianJi.text, ui.txtStyle.text, ui.txtHuXingDetail.text));
        Assert.True(Find("Model/人才工寓/A户型") && !Find("Model/人才工寓/B户型") && !Find("Model/总裁工寓"));
        // The TV icon's child is off for the A layout.
        Assert.False(ui.imgDianShi.transform.GetChild(0).gameObject.activeSelf);
        Player.Click(ui.layHuXing.transform.GetChild(1).gameObject);
        Assert.Equal(("¥1500 ~ 9900", "B户型"), (ui.txtPrice.text, DATA_DEFINE.dataHouse.strHuXing));
        Assert.True(Find("Model/人才工寓/B户型") && !Find("Model/人才工寓/A户型"));
        // Raising every price shows that the range is recomputed from listData on each layout
        // click. The prices are put back before the icon check.
        DATA_DEFINE.listData.ForEach(r => r.dPrice += 200000);
        Player.Click(ui.layHuXing.transform.GetChild(1).gameObject);
        Assert.Equal("¥201500 ~ 209900", ui.txtPrice.text);
        DATA_DEFINE.listData.ForEach(r => r.dPrice -= 200000);
        // One digit per Image under the UI, 1 where its child is active for the B layout.
        Assert.Equal("01010101010", string.Concat(ui.GetComponentsInChildren<Image>().Select(i => i.transform.GetChild(0).gameObject.activeSelf ? 1 : 0)));
        ui.btnReturn.onClick.Invoke();
        Wait(() => SceneManager.GetActiveScene().name == "xiaoquScene");
    }

    [Fact]
    public void FloorDialogChecksOutARentedRoom()
    {
        UIRootRoom ui = OpenRooms(ROOM_TYPE.REN_CAI_GONG_YU);
        Player.Click(ui.layHuXing.transform.GetChild(1).gameObject);
        ItemLouCeng[] items = OpenFloors(ui);
        // Layout B has rooms 702 (rented) and 802 (vacant). The background sprite name differs by
        // state.
        Assert.Equal(new[] { "702 ¥3200 已租 loucengitem2", "802 ¥3300 未租 loucengitem1" },
            items.Select(i => i.txtLouCeng.text + " " + i.txtPrice.text + " " + i.txtRoomState.text + " " + i.imgBg.sprite.name));
        Player.Click(items[0].gameObject);
        Assert.Equal("是否退房", Top<DoubleBtnDialog>().txtMsg.text);
        // Confirming the checkout must close the floor dialog and set the room to 清洁 both on the
        // server and locally.
        Top<DoubleBtnDialog>().btnOK.onClick.Invoke();
        Wait(() => !Top<LouCengXuanZeDialog>());
        Assert.Equal(ROOM_STATE.清洁, Saved(7, 2).state);
        Assert.Equal(ROOM_STATE.清洁, DATA_DEFINE.getItem(7, 2).state);
    }

    [Fact]
    public void FloorDialogConfirmsACleanedRoomOnlyOnOk()
    {
        ItemLouCeng[] items = OpenFloors(OpenRooms(ROOM_TYPE.REN_CAI_GONG_YU));
        // Skip(1) passes the first item and checks 801, whose state label is 待整理.
        Assert.Equal(new[] { "801 待整理 loucengitem3" }, items.Skip(1).Select(i => i.txtLouCeng.text + " " + i.txtRoomState.text + " " + i.imgBg.sprite.name));
        Player.Click(items[1].gameObject);
        Assert.Equal(("确认已清洁", "取消"), (Top<DoubleBtnDialog>().txtMsg.text, Top<DoubleBtnDialog>().txtCancel.text));
        // Cancel must close only the confirmation. A second of frames shows the floor dialog is
        // still open.
        Top<DoubleBtnDialog>().btnCancel.onClick.Invoke();
        Player.RunFor(1);
        Assert.True(Top<LouCengXuanZeDialog>() && !Top<DoubleBtnDialog>());
        Player.Click(items[1].gameObject);
        Top<DoubleBtnDialog>().btnOK.onClick.Invoke();
        Wait(() => !Top<LouCengXuanZeDialog>());
        // Confirming sets the room to 空置 on the server.
        Assert.Equal(ROOM_STATE.空置, Saved(8, 1).state);
        // Back returns to the last scene in listLastSceneName. It is added here because the room
        // scene was loaded directly.
        SceneLoading.listLastSceneName.Add("xiaoquScene");
        Click("UIRootRoom/btnBack");
        Wait(() => SceneManager.GetActiveScene().name == "xiaoquScene");
    }

    [Fact]
    public void RentingAVacantRoomSavesTheTenantAndReturnsToTheOverview()
    {
        // Floor 17 room 1 is the first item of this type and vacant, so clicking it starts the
        // rental flow instead of a confirmation.
        ItemLouCeng[] items = OpenFloors(OpenRooms(ROOM_TYPE.ZONG_CAI_GONG_YU));
        Player.Click(items[0].gameObject);
        XinXiQueRenDialog info = Top<XinXiQueRenDialog>();
        Assert.Equal(("1701", "5200元/月", "268㎡", "轻奢", "三室两厅两卫"), (info.txtShiHao.text, info.txtJiaGe.text, info.txtMianJi.text, info.txtFengGe.text, info.txtHuXing.text));
        // After the info check, the form's first three fields are filled. They must reach both the
        // contract text and the saved room.
        info.btnQueRen.onClick.Invoke();
        ZhuFangUserDialog form = Top<ZhuFangUserDialog>();
        (form.inputName.text, form.inputTYSHXYDM.text, form.inputLXFS.text) = ("张三", "3204", "13912345678");
        form.btnQueRen.onClick.Invoke();
        Assert.Contains("乙方：<color=red>张三</color>", Top<SignDialog>().txtBiaoDan.text);
        Assert.Contains("租赁房间号：<color=red>1701</color>", Top<SignDialog>().txtBiaoDan.text);
        Top<SignDialog>().btnZhiFu.onClick.Invoke();
        // Marking payment done saves the tenant and returns to the overview.
        Top<ZhiFuDialog>().btnYiWanChen.onClick.Invoke();
        Wait(() => SceneManager.GetActiveScene().name == "xiaoquScene");
        Room room = Saved(17, 1);
        // The move-in date is stored as today's date in yyyy/M/d form.
        Assert.Equal((ROOM_STATE.出租, "张三", "3204", "13912345678", DateTime.Now.ToString("yyyy/M/d")),
            (room.state, room.strName, room.strIDCardNum, room.strPhoneNum, room.strDateIn));
    }

    [Fact]
    public void ContractTakesPlaceholdersForEmptyFieldsAndTypedValuesOtherwise()
    {
        AddRentalPrefabs();
        Scenes.Tree("DialogMgr:DialogMgr");
        DATA_DEFINE.dataHouse = new Room { dwLouCeng = 9, dwShiHao = 3, dMianJi = 60 };
        // filled lists, in order, every value the contract shows in red.
        Func<string> filled = () => string.Join(" ", Regex.Matches(Top<SignDialog>().txtBiaoDan.text, "<color=red>(.*?)</color>").Select(m => m.Groups[1].Value));
        DialogMgr.instance.PushDialogImmediately("Prefabs2D/ZhuFangUserDialog");
        Top<ZhuFangUserDialog>().btnQueRen.onClick.Invoke();
        // With every field empty, the contract shows default values. 903 comes from floor 9 room
        // 3, and 60 from the area.
        Assert.Equal("张某某 11111111 11111111 11111111 903 2020 1 1 2020 12 1 10000 10000 5 10 10 60 50 60 50 100 5 10 10", filled());
        // The defaults go only into the contract; the room's name is left empty.
        Assert.Equal("", DATA_DEFINE.dataHouse.strName);
        Top<SignDialog>().btnQuXiao.onClick.Invoke();
        // Cancelling the signature returns to the form. One frame lets the sign dialog be
        // destroyed.
        Player.Frame();
        InputField[] inputs = Top<ZhuFangUserDialog>().GetComponentsInChildren<InputField>();
        for (int i = 0; i < inputs.Length; i++)
        {
            inputs[i].text = "v" + i;
        }
        Top<ZhuFangUserDialog>().btnQueRen.onClick.Invoke();
        // Values follow the inputs' child order. v10 appears twice, v11 to v13 repeat at the end,
        // and 60 in both places is the room area.
        Assert.Equal("v0 v1 v2 v3 903 v4 v5 v6 v7 v8 v9 v10 v10 v11 v12 v13 60 v14 60 v15 v16 v11 v12 v13", filled());
        Assert.Equal(("v0", "v1", "v2"), (DATA_DEFINE.dataHouse.strName, DATA_DEFINE.dataHouse.strIDCardNum, DATA_DEFINE.dataHouse.strPhoneNum));
    }
}

/*
 * Tests two pieces of the game's shared machinery under the World base: the PPPPool object pool
 * and the DialogMgr dialog stack. Each test registers prefabs or scene trees first, then steps
 * frames through Player, so deferred destruction and dialog changes have taken effect before the
 * asserts.
 */
using System.Collections.Generic;
using CKGY.Models;
using UnityEngine;
using Xunit;

public class FrameworkTests : World
{
    [Fact]
    public void PoolReusesRecycledObjectsButNotDestroyedOnes()
    {
        Scenes.AddPrefab("Test/Item");
        Transform a = new GameObject("a").transform, b = new GameObject("b").transform;
        // x comes from Create and y from CreateNoCache, both under a. Both are recycled below, and
        // the test then checks which of them the pool can hand out again.
        GameObject x = PPPPool.Create("Test/Item", a, true), y = PPPPool.CreateNoCache("Test/Item", a, true);
        PPPPool.RecycleChilds(a.gameObject);
        Assert.True(a.childCount == 0 && !x.activeSelf && !y.activeSelf);
        Assert.Same(x, PPPPool.Create("Test/Item", b, true));
        Assert.True(x.activeSelf && x.transform.parent == b);
        Object.Destroy(y);
        // Destroy is deferred, so one frame must run before y is really gone and the pool can no
        // longer return it.
        Player.Frame();
        GameObject z = PPPPool.Create("Test/Item", b, true);
        Assert.True(z && z != y && z != x);
        // After the next frame, Recycle with false is expected to leave x destroyed rather than
        // pooled, so b keeps only z.
        PPPPool.Recycle(x, false);
        Player.Frame();
        Assert.True(x == null && b.childCount == 1);
    }

    [Fact]
    public void ADialogThatOpensTheNextAndThenClosesClosesItselfNotTheTopOne()
    {
        BuildingTests.AddRepairPrefabs();
        Scenes.Tree("DialogMgr:DialogMgr");
        (UIRootLouZhanShi.Instance = new GameObject().AddComponent<UIRootLouZhanShi>()).enabled = false;
        // Opens the repair dialog for room 302 with one repair entry in state 维修完成. Pressing the
        // item's button must open the detail dialog and close only this dialog, not the one on
        // top.
        DialogMgr.instance.PushDialogImmediately("Prefabs2D/WeiXiuOneRoomDialog", "302", new List<RepairInfo> { new RepairInfo { state = REPAIR_STATE.维修完成 } });
        Object.FindObjectOfType<ItemWeiXiuRoom>().btnWeiXiu.onClick.Invoke();
        Player.Frame();
        Assert.Null(Object.FindObjectOfType<WeiXiuOneRoomDialog>());
        Assert.Equal("302室", Object.FindObjectOfType<WeiXiuXinXiDialog>().txtShiHao.text);
        // Index 1 is the dropdown value the detail dialog is expected to show for the repair state
        // passed in above.
        Assert.Equal(1, Object.FindObjectOfType<WeiXiuXinXiDialog>().dropdownWeiXiuJinDu.value);
    }
}

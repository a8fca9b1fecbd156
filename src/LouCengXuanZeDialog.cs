/*
 * Builds a picker of rooms whose type and layout match those stored in DATA_DEFINE.dataHouse, with
 * one pooled ItemLouCeng per matching Room from DATA_DEFINE.listData. Each item's click depends on
 * the room's state. A 出租 room asks to move to 清洁, a 清洁 room asks to move to 空置, and any other room
 * closes this dialog and opens XinXiQueRenDialog with that Room. State changes go through
 * DATA_DEFINE.updateRoomInfo, and the dialog closes only once that call reports back. Two lookup
 * helpers and a month-adding date formatter sit beside the list builder.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using CKGY.Models;

public class LouCengXuanZeDialog : UIDialogBase
{
    public Button btnClose;
    public HorizontalLayoutGroup lay;

    public override void OnSceneActivated(params object[] sceneData)
    {
        base.OnSceneActivated(sceneData);
        // Returns the previous activation's items to the pool first, so the list never shows rooms
        // from an earlier showing.
        PPPPool.RecycleChilds(lay.gameObject);
        List<Room> listItemInfo = getListItemDataByTypeAndHuXing(DATA_DEFINE.dataHouse.strType, DATA_DEFINE.dataHouse.strHuXing);
        for (int i = 0; i < listItemInfo.Count; i++)
        {
            Room info = listItemInfo[i];
            GameObject go = PPPPool.Create("Prefabs2D/ItemLouCeng", lay.transform, true);
            ItemLouCeng item = go.GetComponent<ItemLouCeng>();
            if (item == null)
            {
                item = PPPUIBase.addScript(go, "ItemLouCeng") as ItemLouCeng;
            }
            // The room label joins the floor, a literal zero and the room number, so floor 3, room
            // 5 shows 305.
            item.txtLouCeng.text = info.dwLouCeng + "0" + info.dwShiHao;
            item.txtPrice.text = "¥" + info.dPrice;
            item.txtJiRenJian.text = info.strHuXingDetail;
            Button btn = item.GetComponent<Button>();
            // Both flags test the same state field, so at most one is true. Every other state
            // keeps the default text and takes the open-details branch below.
            bool canZuShouQing = info.state == ROOM_STATE.清洁;
            bool canTuiFang = info.state == ROOM_STATE.出租;
            string tempDesc = "未租";
            if (canZuShouQing)
            {
                tempDesc = "待整理";
            }
            else if (canTuiFang)
            {
                tempDesc = "已租";
            }

            item.txtRoomState.text = tempDesc;

            // Items can come back from PPPPool, so listeners from an earlier activation are
            // cleared first to keep one handler per button.
            btn.onClick.RemoveAllListeners();
            if (canTuiFang)
            {
                btn.onClick.AddListener(() =>
                {
                    Action<bool> tempAction = (bool isOK) =>
                    {
                        if (isOK)
                        {
                            // The new state is set on the result of PPP.CloneWithJson, not on the
                            // listed Room, and that result is what updateRoomInfo receives.
                            Room roomInfo = PPP.CloneWithJson(info);
                            roomInfo.state = ROOM_STATE.清洁;
                            DATA_DEFINE.updateRoomInfo(roomInfo, () =>
                            {
                                OnBackPressed();
                            });
                        }
                    };

                    DialogMgr.instance.PushDialogImmediately("Prefabs2D/DoubleBtnDialog", "是否退房", "", tempAction);
                });
            }
            else if (canZuShouQing)
            {
                btn.onClick.AddListener(() =>
                {
                    Action<bool> tempAction = (bool isOK) =>
                    {
                        if (isOK)
                        {
                            Room roomInfo = PPP.CloneWithJson(info);
                            roomInfo.state = ROOM_STATE.空置;
                            DATA_DEFINE.updateRoomInfo(roomInfo, () =>
                            {
                                OnBackPressed();
                            });
                        }
                    };

                    DialogMgr.instance.PushDialogImmediately("Prefabs2D/DoubleBtnDialog", "确认已清洁", "取消", tempAction);
                });
            }
            else
            {
                btn.onClick.AddListener(() =>
                {
                    // OnBackPressed runs first so the details dialog takes this one's place. info
                    // is a per-iteration local, so each lambda holds its own Room.
                    OnBackPressed();
                    DialogMgr.instance.PushDialogImmediately("Prefabs2D/XinXiQueRenDialog", info);
                });
            }
            // Picks the background index: 1 for ordinary rooms, 2 for 出租 and 3 for 清洁, which loads
            // Images2D/loucengitem1 to loucengitem3.
            int tempIndex = 1;
            tempIndex += canTuiFang ? 1 : 0;

            tempIndex += canZuShouQing ? 2 : 0;
            item.imgBg.sprite = Resources.Load<Sprite>("Images2D/loucengitem" + tempIndex);
            item.txtDaoQiDate.text = info.strStyle;
        }
    }

    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnClose))
        {
            OnBackPressed();
            return;
        }
    }

    /// <summary>
    /// Searches DATA_DEFINE.listData in order by floor and room number and returns the first match,
    /// or null when none matches.
    /// </summary>
    public Room getListItemDataByLouCengAndShiHao(int louceng, int shihao)
    {
        for (int i = 0; i < DATA_DEFINE.listData.Count; i++)
        {
            if (DATA_DEFINE.listData[i].dwLouCeng == louceng && DATA_DEFINE.listData[i].dwShiHao == shihao)
            {
                return DATA_DEFINE.listData[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Collects every Room whose strType and strHuXing both equal the arguments, keeping list
    /// order. An empty list means nothing matched.
    /// </summary>
    public List<Room> getListItemDataByTypeAndHuXing(string strType, string strHuXing)
    {
        List<Room> temp = new List<Room>();
        for (int i = 0; i < DATA_DEFINE.listData.Count; i++)
        {
            if (DATA_DEFINE.listData[i].strType.Equals(strType) && DATA_DEFINE.listData[i].strHuXing.Equals(strHuXing))
            {
                temp.Add(DATA_DEFINE.listData[i]);
            }
        }
        return temp;
    }

    /// <summary>
    /// Adds addMonth months and returns y/M/d with no zero padding. Out-of-range months wrap and
    /// carry into the year: month 11 plus 3 gives endM 14, y grows by floor(13/12)=1 and endM
    /// becomes 2. Month 1 minus 2 gives endM -1, y drops by 1 and endM becomes 11. The day is then
    /// clamped, so day 31 landing in a 30-day month becomes 30.
    /// </summary>
    public string getNewDate(DateTime dt, int addMonth)
    {

        int y = dt.Year;
        int M = dt.Month;
        int d = dt.Day;
        int endM = M + addMonth;
        if (endM > 12 || endM < 1)
        {
            y += (int)Math.Floor((endM - 1) / 12.0);
            endM = ((endM - 1) % 12 + 12) % 12 + 1;
        }
        d = Math.Min(d, DateTime.DaysInMonth(y, endM));

        return y + "/" + endM + "/" + d;
    }
}

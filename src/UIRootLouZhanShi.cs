/*
 * Drives the building screen. Start counts rooms in DATA_DEFINE.listData, colours each room model
 * under Model/gaolou by its state, wires clicks on rooms and on four type buttons, then starts a
 * repeating refresh, the marquee coroutine and a TCP listener. RefreshRepairRequestList fetches
 * repair records, groups them by room ID into dicRoomIDListDate, recolours rooms that have records
 * and fills listStrNotic. Update_Marquee reads listStrNotic to scroll the notices in
 * txtWeiXiuInfo. isPlayAudio2 is shared between room clicks and the refresh, so the first room
 * click silences the repair sound for later refreshes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CKGY.Models;

/// <summary>
/// 二级界面729       楼栋展示
/// </summary>
public class UIRootLouZhanShi : UIRootBase
{
    public Button btnReturn;
    public Text txtInfo;
    public GameObject objLou;
    public Text txtUserInfo;

    public Button btnOpenGSJJ;
    Color colYuding = new Color(0.992156862745098f, 0.494117647058824f, 0, 1);
    Color colMaichu = new Color(0.509803921568627f, 0, 0, 1);
    public Transform btnFWSZCGY;
    public Transform btnZCGY;
    public Transform btnRCGY;
    public Transform btnCKGY;
    public Text txtWeiXiuInfo;

    /// <summary>
    /// Repair records keyed by room ID, one list per room in arrival order; created on the first
    /// refresh callback and rebuilt from scratch on each one, so it is null before the first
    /// callback.
    /// </summary>
    public Dictionary<int, List<RepairInfo>> dicRoomIDListDate;

    public static UIRootLouZhanShi Instance;

    /// <summary>
    /// Set false on the first room click and never set back in this class, so from then on
    /// refreshes recolour rooms without playing the sound.
    /// </summary>
    public bool isPlayAudio2 = true;

    /// <summary>
    /// Loaded in Start from Resources; stays null when no weixiu clip is found, and the play check
    /// below allows for that.
    /// </summary>
    public AudioClip weixiuAudio;

    /// <summary>
    /// Notice lines written by RefreshRepairRequestList and joined by Update_Marquee, one line per
    /// repair record whose room is in listData.
    /// </summary>
    List<string> listStrNotic = new List<string>();
    /// <summary>
    /// Divisor in the scroll duration, so a smaller value makes each pass slower.
    /// </summary>
    float speedWeiXiu = 0.03f;
    /// <summary>
    /// True while a scroll pass or its pause is running; Update_Marquee starts a new pass only once
    /// this is false again.
    /// </summary>
    bool marquee = false;

    public override void OnClick(Button btn)
    {
        base.OnClick(btn);

        if (btn.Equals(btnReturn))
        {
            SceneLoading.backScene();
        }
        else if (btn.Equals(btnOpenGSJJ))
        {
            DialogMgr.instance.PushDialogImmediately("Prefabs2D/GongSiJianJieDialog");
        }
        else
        {
            // Any other button routed to this handler opens a single-button dialog with the 权限不足
            // message.
            DialogMgr.instance.PushDialogImmediately(UIDialog.SingleBtnDialog, "权限不足");
        }
    }
    // Use this for initialization
    void Start()
    {
        Instance = this;

        txtWeiXiuInfo.text = "";

        weixiuAudio = Resources.Load<AudioClip>("weixiu");

        // cntTotal counts every room and cntRented only ROOM_STATE.出租 ones: 40 rooms with 12 in
        // that state show 总数: 40套 and 已租: 12套.
        int cntTotal = DATA_DEFINE.listData.Count;
        int cntRented = 0;
        for (int i = 0; i < DATA_DEFINE.listData.Count; i++)
        {
            if (DATA_DEFINE.listData[i].state == ROOM_STATE.出租)
            {
                cntRented++;
            }
        }
        txtInfo.text = "实时租赁信息\n总数: " + cntTotal + "套\n已租: " + cntRented + "套";
        txtUserInfo.text = "";

        // Found by path at runtime, replacing any inspector value; every room model is then looked
        // up by child name under it.
        objLou = GameObject.Find("Model/gaolou");

        for (int i = 0; i < DATA_DEFINE.listData.Count; i++)
        {
            Room data = DATA_DEFINE.listData[i];
            // Child names are floor, dash, room: dwLouCeng 3 and dwShiHao 5 look for 3-5, and a
            // room with no matching child gets neither a material nor a click handler.
            string strObj = data.dwLouCeng + "-" + data.dwShiHao;
            Transform trs1 = objLou.transform.Find(strObj);
            // A state other than the three checked leaves the model's material unchanged.
            if (trs1 != null)
            {
                //空置
                if (data.state == ROOM_STATE.空置)
                {
                    PPP.changeMaterial(trs1.gameObject, "glass2");
                }
                //租赁
                else if (data.state == ROOM_STATE.出租)
                {
                    PPP.changeMaterial(trs1.gameObject, "glass1");
                }
                //清洁
                else if (data.state == ROOM_STATE.清洁)
                {
                    PPP.changeMaterial(trs1.gameObject, "glass3");
                }

                // data is declared inside the loop body, so each handler captures its own room;
                // the handler also turns the repair sound off and fills txtUserInfo with tenant
                // details only for ROOM_STATE.出租, blank otherwise.
                Event3D.addEvent(trs1.gameObject, () =>
                {
                    isPlayAudio2 = false;
                    DialogMgr.instance.PushDialogImmediately("Prefabs2D/RoomDataDialog", data.dwLouCeng, data.dwShiHao);
                    //租赁
                    if (data.state == ROOM_STATE.出租)
                    {
                        string str = "租赁人: " + data.strName + "\n入住时间: " + data.strDateIn + "\n联系电话: " + data.strPhoneNum;
                        txtUserInfo.text = str;
                    }
                    else
                    {
                        txtUserInfo.text = "";
                    }
                });
            }
        }

        // Found by object name, replacing inspector values; each click stores its ROOM_TYPE in
        // DATA_DEFINE.dataHouse.strType before SceneRoom opens.
        btnCKGY = GameObject.Find("btnCKGY").transform;
        btnRCGY = GameObject.Find("btnRCGY").transform;
        btnZCGY = GameObject.Find("btnZCGY").transform;
        btnFWSZCGY = GameObject.Find("btnFWSZCGY").transform;

        Event3D.addEvent(btnCKGY.gameObject, () =>
        {
            DATA_DEFINE.dataHouse.strType = ROOM_TYPE.CHUANG_KE_GONG_YU;
            SceneLoading.OpenScene("SceneRoom");
        });
        Event3D.addEvent(btnRCGY.gameObject, () =>
        {
            DATA_DEFINE.dataHouse.strType = ROOM_TYPE.REN_CAI_GONG_YU;
            SceneLoading.OpenScene("SceneRoom");
        });
        Event3D.addEvent(btnZCGY.gameObject, () =>
        {
            DATA_DEFINE.dataHouse.strType = ROOM_TYPE.ZONG_CAI_GONG_YU;
            SceneLoading.OpenScene("SceneRoom");
        });
        Event3D.addEvent(btnFWSZCGY.gameObject, () =>
        {
            DATA_DEFINE.dataHouse.strType = ROOM_TYPE.FU_WU_SHI_ZONG_CAI_GONG_YU;
            SceneLoading.OpenScene("SceneRoom");
        });

        // RefreshRepairRequestList is the callback given to PPP.DelayLoop with uint.MaxValue and
        // 5; the index passed to it is ignored.
        PPP.DelayLoop(uint.MaxValue, 5, (uint index) =>
        {
            RefreshRepairRequestList();
        });

        // Started by method name as a string, so renaming Update_Marquee breaks this call without
        // a compile error.
        StartCoroutine("Update_Marquee");
        // Messages for command (2, 1) are routed to onSUB_GP_REPAIR_STATE_CHANGE.
        SingletonBase<SocketNetTools>.Instance.AddEventListener(new PPP.TCP_Command(2, 1), onSUB_GP_REPAIR_STATE_CHANGE);
    }

    public void RefreshRepairRequestList()
    {
        // Cleared before the request goes out, so until the callback fills it the marquee sees an
        // empty list.
        listStrNotic.Clear();
        DATA_DEFINE.getRepairRequestList((list) =>
        {
            if (dicRoomIDListDate == null)
            {
                dicRoomIDListDate = new Dictionary<int, List<RepairInfo>>();
            }
            dicRoomIDListDate.Clear();
            // Groups records by iRoomID: two records for room ID 7 give one key holding a list of
            // two.
            for (int i = 0; i < list.Count; i++)
            {
                if (!dicRoomIDListDate.ContainsKey(list[i].iRoomID))
                {
                    dicRoomIDListDate[list[i].iRoomID] = new List<RepairInfo>();
                }
                dicRoomIDListDate[list[i].iRoomID].Add(list[i]);

                var repairInfo = list[i];
                // Matched by ID against listData; a record whose room is not there stays in the
                // dictionary but adds no notice line.
                Room data = DATA_DEFINE.listData.Find(t => t.ID == list[i].iRoomID);
                if (data != null)
                {
                    // The label is floor, a literal 0, then room: floor 12 room 3 gives 1203,
                    // followed by the record's strDetailState and a newline.
                    listStrNotic.Add(data.dwLouCeng + "0" + data.dwShiHao + "：" + repairInfo.strDetailState + "\n");
                }
            }

            // Becomes true when at least one modelled room has any repair record, and gates the
            // sound below.
            bool isFind = false;
            foreach (var item in DATA_DEFINE.listData)
            {
                string strObj = item.dwLouCeng + "-" + item.dwShiHao;
                Transform trs1 = objLou.transform.Find(strObj);
                if (trs1 == null)
                {
                    // A missing model only shows a message; the loop goes on with the next room.
                    PPP.pppShow(true, "找不到对应房间模型：" + strObj);
                }
                else
                {
                    //维修中
                    if (dicRoomIDListDate.ContainsKey(item.ID))
                    {
                        // A room with any record in REPAIR_STATE.维修计划 gets glass4, otherwise
                        // glass5; either way the repair colour takes precedence over the
                        // room-state colour.
                        bool isFindUncompleted = false;
                        var repairList = dicRoomIDListDate[item.ID];
                        for (int i = 0; i < repairList.Count; i++)
                        {
                            if (repairList[i].state == REPAIR_STATE.维修计划)
                            {
                                isFindUncompleted = true;
                            }
                        }
                        if (isFindUncompleted)
                        {
                            PPP.changeMaterial(trs1.gameObject, "glass4");
                            isFind = true;
                        }
                        else
                        {
                            PPP.changeMaterial(trs1.gameObject, "glass5");
                            isFind = true;
                        }
                    }
                    //空置
                    else if (item.state == ROOM_STATE.空置)
                    {
                        PPP.changeMaterial(trs1.gameObject, "glass2");
                    }
                    //租赁
                    else if (item.state == ROOM_STATE.出租)
                    {
                        PPP.changeMaterial(trs1.gameObject, "glass1");
                    }
                    //清洁
                    else if (item.state == ROOM_STATE.清洁)
                    {
                        PPP.changeMaterial(trs1.gameObject, "glass3");
                    }
                }
            }

            // Plays at most once per refresh, not once per room, and only while isPlayAudio2 is
            // still true and the clip is loaded.
            if (isFind && isPlayAudio2 && weixiuAudio != null)
            {
                AudioSource.PlayClipAtPoint(weixiuAudio, this.transform.localPosition);
            }
        });
    }

    IEnumerator Update_Marquee()
    {
        // Counts passes started; while it is zero an empty list is checked every frame, afterwards
        // an empty list waits five seconds between checks.
        int flagTime = 0;
        marquee = false;
        while (true)
        {
            if (!marquee)                //字幕一次滚动
            {
                marquee = true;
                string strLogResult = "";
                if (listStrNotic != null && listStrNotic.Count > 0)
                {
                    for (int i = 0; i < listStrNotic.Count; i++)
                    {
                        strLogResult += listStrNotic[i];
                    }
                    if (txtWeiXiuInfo)
                    {
                        txtWeiXiuInfo.text = strLogResult;
                        RectTransform rectTran = txtWeiXiuInfo.GetComponent<RectTransform>();
                        //归零
                        Vector2 vec2 = rectTran.anchoredPosition;
                        // The text restarts at y -150 before every pass.
                        vec2.y = -150;
                        rectTran.anchoredPosition = vec2;

                        // Stops any tween still running on this transform so two passes never move
                        // it at once.
                        rectTran.DOKill();
                        // Rebuilds the layout now so sizeDelta.y already holds the new text height
                        // when the duration is computed.
                        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTran);

                        float targetV = rectTran.sizeDelta.y;
                        // Duration grows with text height: 600 gives 600 / 300 / 0.03, about 66.7
                        // seconds.
                        float time = targetV / 300 / speedWeiXiu;

                        // marquee turns false only when the tween completes, so the next pass
                        // waits for this one to end.
                        rectTran.DOLocalMoveY(targetV, time).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            marquee = false;
                        });
                        flagTime++;
                    }
                }
                else if (flagTime == 0)
                {
                    marquee = false;
                }
                else
                {
                    yield return new WaitForSeconds(5);
                    marquee = false;
                }
            }
            // Yields on every iteration so the endless loop runs once per frame instead of
            // blocking.
            yield return new WaitForEndOfFrame();
        }
    }

    void onSUB_GP_REPAIR_STATE_CHANGE(byte[] arrBData)
    {
        // Only reports the received state through PPP.pppShow; colours and notices change on the
        // next RefreshRepairRequestList.
        RepairInfo repair = HttpHelper.getObjWithBytes<RepairInfo>(arrBData);
        PPP.pppShow(true, repair.state);
    }
}

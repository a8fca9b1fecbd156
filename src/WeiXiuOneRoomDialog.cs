/*
 * Lists the repair requests of one room. Activation takes the room label and a List<RepairInfo>
 * and fills one pooled ItemWeiXiuRoom per request. Each item's button opens WeiXiuXinXiDialog for
 * that request. UIRootLouZhanShi.Instance.isPlayAudio2 is set true when this dialog is closed
 * directly and false when it hands over to the detail dialog.
 */
using CKGY.Models;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class WeiXiuOneRoomDialog : UIDialogBase
{
    public Text txtShiHao;
    public GameObject horContent;
    public Button btnClose;

    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnClose))
        {
            OnBackPressed();
            UIRootLouZhanShi.Instance.isPlayAudio2 = true;
            return;
        }
    }

    public override void OnSceneActivated(params object[] sceneData)
    {
        base.OnSceneActivated(sceneData);
        // Recycling runs before the argument checks, so a bad call still leaves an empty list
        // rather than stale items.
        PPPPool.RecycleChilds(horContent);

        if (sceneData.Length != 2)
        {
            return;
        }

        txtShiHao.text = sceneData[0].ToString() + "室";

        List<RepairInfo> listData = sceneData[1] as List<RepairInfo>;
        if (listData == null)
        {
            return;
        }
        for (int i = 0; i < listData.Count; i++)
        {
            RepairInfo roomInfo = listData[i];
            GameObject go = PPPPool.Create("Prefabs2D/ItemWeiXiuRoom", horContent.transform, true);
            ItemWeiXiuRoom item = go.GetComponent<ItemWeiXiuRoom>();
            if (item == null)
            {
                item = PPPUIBase.addScript(go, "ItemWeiXiuRoom") as ItemWeiXiuRoom;
            }

            item.txtBaoXiuShiJian.text = roomInfo.dateRequest.ToString("yyyy/MM/dd");

            // iType 1 requests the photo taken when the repair was reported, for this repair ID. A
            // failed download is only logged.
            SingletonBase<IconManager>.Instance.setImageWithURL(item.imgBaoXiuZhaoPian, (DATA_DEFINE.strUrlRepairImage + "&id=" + roomInfo.ID + "&iType=" + 1), (isError) =>
            {
                Debug.LogError("图片下载失败****");
            });

            item.btnWeiXiu.onClick.RemoveAllListeners();
            item.btnWeiXiu.onClick.AddListener(() =>
            {
                // Passes the same room label and this RepairInfo, the two-item layout
                // WeiXiuXinXiDialog expects. It then clears the audio flag and closes this dialog.
                DialogMgr.instance.PushDialogImmediately("Prefabs2D/WeiXiuXinXiDialog", sceneData[0], roomInfo);

                UIRootLouZhanShi.Instance.isPlayAudio2 = false;
                OnBackPressed();
            });
            item.txtWeiXiuJinDu.text = roomInfo.state.ToString();
            item.txtJinDuMiaoShu.text = roomInfo.strDetailState;
            item.txtBaoXiuMiaoShu.text = roomInfo.strDetailRequest;
            item.txtWeiXiuJinE.text = roomInfo.iPrice.ToString();
        }
    }
}

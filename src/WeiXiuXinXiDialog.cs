/*
 * Shows one repair request and lets its state, progress note and amount be edited.
 * OnSceneActivated fills the fields and keeps the RepairInfo in tempRepairInfo. btnQueRen writes
 * the edits into that same object and sends it with DATA_DEFINE.updateRepairInfo. That call's
 * callback shows the reply and refreshes the request list. Every close path runs the overridden
 * OnBackPressed, which sets isPlayAudio2 back to true.
 */
using CKGY.Models;
using UnityEngine;
using UnityEngine.UI;
using System;

public class WeiXiuXinXiDialog : UIDialogBase
{
    public Text txtShiHao;
    public Text txtBaoXiuDate;
    public Image imgBaoXiuZhaoPian;
    public Text txtBaoXiuMiaoShu;
    public Dropdown dropdownWeiXiuJinDu;
    public InputField inputJinDuMiaoShu;
    public InputField inputWeiXiuJingE;
    public Text txtWanChengRiQi;
    public Image imgWanChengZhaoPian;
    public Text txtWanChengMiaoShu;
    public Text txtBXPhoneNum;
    public Text txtWXPhoneNum;
    public Text txtWXName;
    public Button btnQueRen;
    public Button btnClose;

    public RepairInfo tempRepairInfo;

    public override void Init()
    {
        base.Init();
    }

    public override void OnBackPressed()
    {
        base.OnBackPressed();
        UIRootLouZhanShi.Instance.isPlayAudio2 = true;
    }

    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnClose))
        {
            OnBackPressed();
            return;
        }
        else if (btn.Equals(btnQueRen))
        {
            // Each dropdown option text must be a REPAIR_STATE name. Enum.Parse throws on any
            // other text, before anything is sent.
            tempRepairInfo.state = (REPAIR_STATE)Enum.Parse(typeof(REPAIR_STATE), dropdownWeiXiuJinDu.options[dropdownWeiXiuJinDu.value].text);
            tempRepairInfo.strDetailState = inputJinDuMiaoShu.text;
            // 金额不是数字时保留原来的金额
            if (decimal.TryParse(inputWeiXiuJingE.text, out decimal price))
            {
                tempRepairInfo.iPrice = price;
            }
            // The dialog closes right after the request is issued, without waiting for this
            // callback.
            DATA_DEFINE.updateRepairInfo(tempRepairInfo, (CMD_HTTP cmd) =>
            {
                PPP.pppShow(false, "DATA_DEFINE.updateRepairInfo:" + cmd.strMsg);
                UIRootLouZhanShi.Instance.RefreshRepairRequestList();
            });
            OnBackPressed();
        }
    }

    public override void OnSceneActivated(params object[] sceneData)
    {
        base.OnSceneActivated(sceneData);
        // Expects the room label and a RepairInfo, in the order WeiXiuOneRoomDialog passes them.
        if (sceneData.Length != 2)
        {
            PPP.pppShow(false, "数据错误");
            return;
        }
        txtShiHao.text = sceneData[0].ToString() + "室";
        RepairInfo temp = sceneData[1] as RepairInfo;
        tempRepairInfo = temp;

        txtBaoXiuDate.text = temp.dateRequest.ToString("yyyy/MM/dd");
        SingletonBase<IconManager>.Instance.setImageWithURL(imgBaoXiuZhaoPian, (DATA_DEFINE.strUrlRepairImage + "&id=" + temp.ID + "&iType=" + 1), (isError) =>
        {
            Debug.LogError("图片下载失败****");
        });
        // iType 2 requests the completion photo for the same repair ID, while iType 1 above
        // requests the report photo.
        SingletonBase<IconManager>.Instance.setImageWithURL(imgWanChengZhaoPian, (DATA_DEFINE.strUrlRepairImage + "&id=" + temp.ID + "&iType=" + 2), (isError) =>
        {
            Debug.LogError("图片下载失败****");
        });
        txtBaoXiuMiaoShu.text = temp.strDetailRequest;
        // Selects the option whose text equals the state name. If none matches, the dropdown keeps
        // its previous value.
        for (int i = 0; i < dropdownWeiXiuJinDu.options.Count; i++)
        {
            if (dropdownWeiXiuJinDu.options[i].text.Equals(temp.state.ToString()))
            {
                dropdownWeiXiuJinDu.value = i;
                break;
            }
        }
        inputJinDuMiaoShu.text = temp.strDetailState;
        txtBXPhoneNum.text = temp.strPhoneBaoXiu;
        txtWXPhoneNum.text = temp.strPhoneRepair;
        txtWXName.text = temp.strNameRepair;
        // A dateResult still at DateTime's default value counts as not finished, so the
        // placeholder text is shown instead of a date.
        if (!temp.dateResult.ToString("yyyy/MM/dd").Equals("0001/01/01"))
        {
            txtWanChengRiQi.text = temp.dateResult.ToString("yyyy/MM/dd");
        }
        else
        {
            txtWanChengRiQi.text = "暂未完成";
        }
        txtWanChengMiaoShu.text = string.IsNullOrEmpty(temp.strDetailResult) ? "暂无描述" : temp.strDetailResult;
        inputWeiXiuJingE.text = temp.iPrice.ToString();
    }


}

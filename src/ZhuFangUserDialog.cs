/*
 * Builds a lease contract from the dialog's inputs and hands it to the signing dialog. On confirm,
 * the name, credit-code and contact inputs are first copied as typed into DATA_DEFINE.dataHouse.
 * Each input that is empty is then replaced by a fixed fallback, the room label and area are taken
 * from DATA_DEFINE.dataHouse, and every value goes into the contract template wrapped in red
 * rich-text tags. The dialog then closes itself and pushes Prefabs2D/SignDialog with the finished
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 三级界面 723   客户个人信息授权
/// </summary>
public class ZhuFangUserDialog : UIDialogBase
{


    /// <summary>
    /// These fill slots {0}, {1} and {2}, and they are the only inputs also saved to
    /// DATA_DEFINE.dataHouse.
    /// </summary>
    public InputField inputName;
    public InputField inputTYSHXYDM;
    public InputField inputLXFS;

    /// <summary>
    /// Fills {3} and is not saved to DATA_DEFINE.dataHouse.
    /// </summary>
    public InputField inputLXDZ;

    /// <summary>
    /// Start parts fill {5} to {7} and end parts {8} to {10}; they are inserted as typed, with no
    /// check that they form a valid period.
    /// </summary>
    public InputField inputNianS;
    public InputField inputYueS;
    public InputField inputRiS;
    public InputField inputNianE;
    public InputField inputYueE;
    public InputField inputRiE;

    /// <summary>
    /// The rent fills both {11} and {12}.
    /// </summary>
    public InputField inputZLFY;

    /// <summary>
    /// Each of these fills two slots: the usage lines {13} to {15} and the meter lines {21} to
    /// {23}.
    /// </summary>
    public InputField inputShui;
    public InputField inputDian;
    public InputField inputMeiQi;

    /// <summary>
    /// These fill {17}, {19} and {20}, the fee amounts that follow the area slots {16} and {18}.
    /// </summary>
    public InputField inputDianTi;
    public InputField inputWuYe;
    public InputField inputTingChe;

    public Button btnClose;
    public Button btnQueRen;

    public Text text;

    /// <summary>
    /// base.OnClick runs first for every button; only btnClose and btnQueRen are handled beyond
    /// that.
    /// </summary>
    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnClose))
        {
            // Closing goes through OnBackPressed without saving anything.
            OnBackPressed();
        }
        else if (btn.Equals(btnQueRen))
        {
            // Copied before the fallbacks below, so an empty input is stored as an empty string
            // even though the contract shows its fallback.
            DATA_DEFINE.dataHouse.strName = this.inputName.text;
            DATA_DEFINE.dataHouse.strIDCardNum = this.inputTYSHXYDM.text;
            DATA_DEFINE.dataHouse.strPhoneNum = this.inputLXFS.text;

            // Each value keeps its input text unless that text is exactly empty; input made only
            // of spaces counts as filled and is kept.
            string strName = "张某某";
            if (inputName.text != "")
            {
                strName = inputName.text;
            }
            string strTYSHXYDM = "11111111";
            if (inputTYSHXYDM.text != "")
            {
                strTYSHXYDM = inputTYSHXYDM.text;
            }
            string strLXFS = "11111111";
            if (inputLXFS.text != "")
            {
                strLXFS = inputLXFS.text;
            }
            string strLXDZ = "11111111";
            if (inputLXDZ.text != "")
            {
                strLXDZ = inputLXDZ.text;
            }
            string strNianS = "2020";
            if (inputNianS.text != "")
            {
                strNianS = inputNianS.text;
            }

            string strYueS = "1";
            if (inputYueS.text != "")
            {
                strYueS = inputYueS.text;
            }
            string strRiS = "1";
            if (inputRiS.text != "")
            {
                strRiS = inputRiS.text;
            }
            string strNianE = "2020";
            if (inputNianE.text != "")
            {
                strNianE = inputNianE.text;
            }
            string strYueE = "12";
            if (inputYueE.text != "")
            {
                strYueE = inputYueE.text;
            }

            string strRiE = "1";
            if (inputRiE.text != "")
            {
                strRiE = inputRiE.text;
            }
            // The rent fallback is used for both rent slots.
            string strZLFY = "10000";
            if (inputZLFY.text != "")
            {
                strZLFY = inputZLFY.text;
            }
            string strShui = "5";
            if (inputShui.text != "")
            {
                strShui = inputShui.text;
            }
            string strDian = "10";
            if (inputDian.text != "")
            {
                strDian = inputDian.text;
            }
            string strMeiQi = "10";
            if (inputMeiQi.text != "")
            {
                strMeiQi = inputMeiQi.text;
            }
            // Fee fallbacks are fixed numbers; none of them is worked out from the area, though
            // the template lists rates per square unit.
            string strDianTi = "50";
            if (inputDianTi.text != "")
            {
                strDianTi = inputDianTi.text;
            }
            string strWuYe = "50";
            if (inputWuYe.text != "")
            {
                strWuYe = inputWuYe.text;
            }
            string strTingChe = "100";
            if (inputTingChe.text != "")
            {
                strTingChe = inputTingChe.text;
            }
            // Joins floor, a literal 0 and room: dwLouCeng 3 and dwShiHao 15 give 3015.
            string strDanYuan = DATA_DEFINE.dataHouse.dwLouCeng + "0" + DATA_DEFINE.dataHouse.dwShiHao;
            // The area fills both {16} and {18} and is formatted with the current culture. The
            // template's fixed text has no braces, so any brace added to it must be doubled as {{
            // or }} or string.Format throws FormatException. Every argument carries <color=red>
            // tags, which show as raw markup on a Text without rich text.
            string strMianJi = DATA_DEFINE.dataHouse.dMianJi.ToString();
            // Arguments are positional: {0}-{3} are tenant fields, {4} the room, {5}-{10} the
            // start and end dates, and {11} and {12} both take the rent; changing the order shifts
            // every filled value.
            string str = string.Format(
                "                                                                            \t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tXXXXXX租赁合同\r\n" +
                "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t（适用长租工寓）\r\n" +
                "甲方：XXXXXX有限公司\r\n" +
                "统一社会信用代码：XXXXXX\r\n" +
                "联系方式：XXXXXX\r\n" +
                "联系地址：XXXXXX。\r\n" +
                "乙方：{0}\r\n" +
                "统一社会信用代码：{1}\r\n" +
                "联系方式：{2}\r\n" +
                "联系地址：{3}。\r\n" +
                "       2、租赁房间号：{4}\r\n" +
                "　　第二条 房屋用途\r\n" +
                "　　该房屋用途为 居住 。\r\n" +
                "　　除双方另有约定外，乙方不得任意改变房屋用途。\r\n" +
                "　　第三条 租赁期限\r\n" +
                "               租赁期限自  {5}  年 {6} 月 {7} 日至  {8}  年 {9} 月 {10} 日止。\r\n" +
                "　   第四条 房屋租金（不包含使用房屋的任何费用）\r\n" +
                "　　1、该房屋月租金为（人民币）：市价   {11}   元整。\r\n" +
                "       2、实际租赁费用：       {12}      。 \r\n" +
                "　　租赁期间，甲方不得擅自调高房屋租金。\r\n" +
                "　　第五条 租金支付\r\n" +
                "　　（1）乙方房租金以①“付三押一”的方式□（即支付三个月的房租金；房租押金即为房屋的一个月市价租金）；②“半年度缴费押一”的方式□（即支付六个月的房租金；房租押金即为房屋的一个月市价租金）；③“全年度缴费押一”的方式□（即支付一年的房租金；房租押金即为房屋的一个月市价租金）\r\n" +
                "       （2）如房屋租期到期，乙方应提前一个月告知甲方是否续租，如需续租，请于房屋租金到期前10天至工寓前台处缴纳续租的房租金；\r\n" +
                "       （3）如需要续租房租金，请于每个月10日，至前台处缴纳续租房租金。\r\n" +
                "　　第六条 房屋交付 \r\n" +
                "　　甲方应于本合同生效之日起  1  日内，按照现状将该房屋交付给乙方。\r\n" +
                "　　第七条 甲方承诺\r\n" +
                "　　甲方保证有出租该房屋的权利，甲方违法出租应承担违约责任，并赔偿乙方的直接损失。\r\n" +
                "　　第八条 维修养护\r\n" +
                "　　租赁期间，甲方对房屋及其附着设施每隔六个月检查、修缮一次，乙方应予积极协助，不得阻挠施工。\r\n" +
                "　　房屋大修(即需要牵动或拆换住房部分主体构件，但不需全部拆除住房)的费用由甲方承担；日常维修（即房屋或设备在使用过程中其构部件小的损坏,或保证房屋、设备的日常养护）费用由乙承担。\r\n" +
                "　　因乙方管理、使用不善造成损失的，由乙方承担并责任赔偿损失。\r\n" +
                "　　租赁期间，防火安全，门前三包，综合治理及安全、保卫等工作，乙方应执行当地有关部门规定并承担全部责任和服从甲方监督检查。\r\n" +
                "　　第九条 其他费用\r\n" +
                "　　在租赁期间，以下费用由乙方自行承担并按时支付给相应服务部门：\r\n" +
                "　　（1）水：（3.77元/吨）当前   {13}  吨           ；\r\n" +
                "       （2）电：（0.5583元/度）当前  {14}   度           ；\r\n" +
                "       （3）煤气：{15}（300立方以内：2.45元/立方）\r\n" +
                "       （4）电梯使用费：（0.5元/平方）建筑面积：{16}  平方    ；实际费用按照缴纳房租时间节点收取： {17} 元/月         \r\n" +
                "       （5）物业管理费：（1.5元/平方）建筑面积：{18}平方      ；实际费用按照缴纳房租时间节点收取：{19}元/月         \r\n" +
                "       （6）停车位费用：（按200元/车位/月收取停车管理费）实际费用按照缴纳房租时间节点收取：      {20}         \r\n" +
                "         (7) 其他费用：电视、网络、煤气需自行开通缴费。\r\n" +
                "   备注：乙方可委托甲方代收代付；后期电表将改造为预充式插卡电表，乙方需提前至工寓前台处预充值电费，如后期应欠费跳电，甲方不负任何赔偿责任。\r\n" +
                "       第十条 租赁保证金\r\n" +
                "本合同生效时，乙方应支付甲方（一个月市价房租的金额）作为房租租赁押金。\r\n" +
                "       第十一条 租赁期满\r\n" +
                "       1、租赁期满后，如乙方要求继续租赁，甲方则优先同意继续租赁；\r\n" +
                "       2、租赁期满后，如甲方未明确表示不续租的，则视为同意乙方继续承租；\r\n" +
                "       3、租赁期限内，如乙方明确表示不租的，应提前一个月告知甲方，甲方应退还乙方已支付的租房款及租赁保证金。\r\n" +
                "　　第十二条 任何一方违反本合同的规定，应支付二个月租金作为违约金。\r\n" +
                "　　第十三条 因不可抗力原因导致该房屋毁损和灭失的，双方互不承担责任。\r\n" +
                "　　第十四条 本合同未尽事项，由甲、乙双方另行议定，并签订补充协议。补充协议与本合同不一致的，以补充协议为准。\r\n" +
                "　　第十五条 本合同之附件均为本合同不可分割之一部分。本合同及其附件内，空格部分填写的文字与印刷文字具有同等效力。\r\n" +
                "　　本合同及其附件和补充协议中未规定的事项，均遵照中华人民共和国有关法律、法规和政策执行。\r\n" +
                "       第十六条  其他约定\r\n" +
                "       （一）甲方为乙方提供屋内物品：        (详见附件清单明细）    。\r\n" +
                "       （二）当前的水、电及煤气表状况：\r\n" +
                "       （1）水表现为：  {21}  吨；\n" +
                "       （2）电表现为：  {22}   度；\n" +
                "       （3）煤气表现为： {23}  立方  \r\n" +
                "       第十七条  本合同在履行中发生争议，由甲、乙双方协商解决。协商不成时，甲、乙双方可向武进区人民法院起诉。\r\n" +
                "       第十八条 本合同自甲、乙双方签字之日起生效，一式二份，甲、乙双方各执一份，具有同等效力。\r\n" +
                "甲方：XXXXXX有限公司\r\n" +
                "日期：\t乙方（签字确认）：\r\n" +
                "\r\n" +
                "日期：\r\n" +
                "名称：XXXXXX有限公司\r\n" +
                "纳税人识别号：XXXXXX\r\n" +
                "地址：XXXXXX\r\n" +
                "电话：XXXXXX\r\n" +
                "开户行：XXXXXX支行\r\n" +
                "账号：XXXXXX",
                "<color=red>" + strName + "</color>", "<color=red>" + strTYSHXYDM + "</color>",
                "<color=red>" + strLXFS + "</color>", "<color=red>" + strLXDZ + "</color>",
                "<color=red>" + strDanYuan + "</color>", "<color=red>" + strNianS + "</color>",
                "<color=red>" + strYueS + "</color>", "<color=red>" + strRiS + "</color>",
                "<color=red>" + strNianE + "</color>", "<color=red>" + strYueE + "</color>",
                "<color=red>" + strRiE + "</color>", "<color=red>" + strZLFY + "</color>",
                "<color=red>" + strZLFY + "</color>", "<color=red>" + strShui + "</color>",
                "<color=red>" + strDian + "</color>", "<color=red>" + strMeiQi + "</color>",
                "<color=red>" + strMianJi + "</color>", "<color=red>" + strDianTi + "</color>",
                "<color=red>" + strMianJi + "</color>", "<color=red>" + strWuYe + "</color>",
                "<color=red>" + strTingChe + "</color>", "<color=red>" + strShui + "</color>",
                "<color=red>" + strDian + "</color>", "<color=red>" + strMeiQi + "</color>");
            // This dialog is closed first, and the contract string is then passed as the argument
            // to SignDialog.
            OnBackPressed();
            DialogMgr.instance.PushDialogImmediately("Prefabs2D/SignDialog", str);
        }
    }
}

/*
 * Repair record mapped field by field by LitJson; field names must match the JSON keys, and the
 * two DateTime fields go through LitJson's date conversion.
 */
using System;

namespace CKGY.Models
{
    /// <summary>
    /// 一条维修记录 (日期按 LitJson 的字符串格式读写)
    /// </summary>
    public class RepairInfo
    {
        public int ID;
        public int iRoomID;
        public REPAIR_STATE state;
        public string strDetailRequest;     // 报修描述
        public string strDetailState;       // 进度描述
        public string strDetailResult;      // 完成描述
        public decimal iPrice;              // 维修金额
        public DateTime dateRequest;
        public DateTime dateResult;
        public string strPhoneBaoXiu;
        public string strPhoneRepair;
        public string strNameRepair;
    }
}

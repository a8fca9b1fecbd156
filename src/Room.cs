/*
 * One room as LitJson reads and writes it. Every public field maps to a JSON key of the same name,
 * so renaming a field changes the data format. The fields cover location and layout, rent and
 * size, state, the current tenant and a set of facility flags.
 */
namespace CKGY.Models
{
    /// <summary>
    /// 一间房 (LitJson 按字段名读写)
    /// </summary>
    public class Room
    {
        public int ID;
        public uint dwLouCeng;          // 楼层
        public uint dwShiHao;           // 室号
        public string strType;          // ROOM_TYPE
        public string strHuXing;        // 户型名
        public string strHuXingDetail;  // 户型说明
        public string strStyle;         // 装修风格
        public string strLouHao;
        public decimal dPrice;          // 月租
        public decimal dMianJi;         // 面积
        public ROOM_STATE state;

        // 租户
        public string strName;
        public string strPhoneNum;
        public string strIDCardNum;
        public string strDateIn;
        public uint dwZuLinYueShu;
        public decimal dShui;
        public decimal dDian;
        public string strOtherInfo;

        // 设施
        public bool isWuXian;
        public bool isDianShi;
        public bool isKongTiao;
        public bool isBingXiang;
        public bool isXiShu;
        public bool isMuYu;
        public bool isCeSuo;
        public bool isChuiFengJi;
        public bool isTuoXie;
        public bool isReShuiHu;
        public bool isChuFang;
    }
}

/*
 * String constants for Room.strType; comparisons are exact, so stored text must match these values
 * character for character.
 */
namespace CKGY.Models
{
    /// <summary>
    /// 户型类别 (Room.strType)，也是户型模型节点的名字
    /// </summary>
    public class ROOM_TYPE
    {
        public const string CHUANG_KE_GONG_YU = "创客工寓";
        public const string REN_CAI_GONG_YU = "人才工寓";
        public const string ZONG_CAI_GONG_YU = "总裁工寓";
        public const string FU_WU_SHI_ZONG_CAI_GONG_YU = "服务式总裁工寓";
    }
}

namespace CKGY.Models
{
    /// <summary>
    /// 房间状态 (JSON里是数字 0,1,2)
    /// </summary>
    public enum ROOM_STATE
    {
        空置,
        出租,
        清洁
    }
}

namespace CKGY.Models
{
    /// <summary>
    /// 维修状态，名字即维修进度下拉框的文字 (JSON里是数字 0,1)
    /// </summary>
    public enum REPAIR_STATE
    {
        维修计划,
        维修完成
    }
}

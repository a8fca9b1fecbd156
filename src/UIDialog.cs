/// <summary>
/// 通用弹窗的 Resources 路径
/// </summary>
public class UIDialog
{
    public const string SingleBtnDialog = "Prefabs2D/SingleBtnDialog";    // 单按钮框: 消息
    public const string DoubleBtnDialog = "Prefabs2D/DoubleBtnDialog";    // 双按钮框: 消息, 取消按钮文字, Action<bool>
}

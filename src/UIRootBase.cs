/// <summary>
/// 场景根界面的基类
/// </summary>
public class UIRootBase : PPPUIBase
{
}

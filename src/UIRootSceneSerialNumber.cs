using System;

/// <summary>
/// 序列号场景 (演示版的授权门). 这里只有 PPPGameConfig 设置的登录回调, 没有任何校验, 也没有地方调用它
/// </summary>
public class UIRootSceneSerialNumber : UIRootBase
{
    public static Action actionOnLogin;
}

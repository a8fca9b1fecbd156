/// <summary>
/// 弹窗基类, 由 DialogMgr 打开: 先 InitializeScene 一次, 再 OnSceneActivated(参数)
/// </summary>
public class UIDialogBase : PPPUIBase
{
    public virtual void InitializeScene()
    {
    }

    public virtual void OnSceneActivated(params object[] sceneData)
    {
    }

    // 关闭自己 (不一定是最上面那个)
    public virtual void OnBackPressed()
    {
        DialogMgr.CloseDialog(this);
    }
}

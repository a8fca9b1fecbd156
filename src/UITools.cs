/*
 * Provides a lazily created singleton and a platform check that reports every platform other than
 * Android and OSXEditor as WindowsPlayer.
 */
using UnityEngine;

public class UITools : MonoBehaviour
{
    private static UITools instance;
    public static UITools Instance
    {
        get
        {
            // With no instance, a new GameObject named "UITools" is created; Awake on a later
            // component replaces the stored instance.
            if (instance == null)
                instance = new GameObject(typeof(UITools).Name).AddComponent<UITools>();
            return instance;
        }
    }

    protected virtual void Awake()
    {
        instance = this;
    }


    public RuntimePlatform GetPlatform()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsPlayer: return RuntimePlatform.WindowsPlayer;
            case RuntimePlatform.Android: return RuntimePlatform.Android;
            case RuntimePlatform.OSXEditor: return RuntimePlatform.OSXEditor;
            // Any other platform, such as OSXPlayer or WindowsEditor, is reported as
            // WindowsPlayer.
            default: return RuntimePlatform.WindowsPlayer;
        }
    }

    public bool isAndroid()
    {
        if (GetPlatform() == RuntimePlatform.Android)
        {
            return true;
        }
        return false;
    }

}

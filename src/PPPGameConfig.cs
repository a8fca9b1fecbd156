/*
 * Holds process-wide static settings for the client: product name, bundle IDs, version, dialog
 * names, login address and scene lists. Its static constructor runs once, on first access to any
 * static member, and overwrites several of the field initializers. It also installs the login
 * callbacks on UIRootLogin and UIRootSceneSerialNumber, so those callbacks exist only after this
 * class has been touched.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using CKGY.Models;

public class PPPGameConfig
{
	public static int ProductID;										//产品标识 Unity里头没用到

    public static string strProductName;                                //产品名字
    public static string strAndroidBundleID;                            //安卓包名 iOS包名
    public static string strIOSBundleID;
    public static List<string> listSceneNameForAssetBundle = new List<string>();           //要被打成资源包的场景名字组，这个数据要特殊对待，赋值方法在Editor\GameLoadingSetting.cs，最后发布时再进行删改
    public static List<string> listSceneNameForBuildWebGL = new List<string>();           //要发布webGL的场景名字组， 

    public static string strVersion = "1";                              //版本
    public static string SingleBtnDialog;                               // 单按钮款
    public static string DoubleBtnDialog;                               //双按钮框
    public static string InputDialog;
    public static string ShareSelectDialog;                             //分享弹窗

    /// <summary>
    /// Computed once during type initialization from DATA_DEFINE.strUrlRoot; afterwards only the
    /// strLoginAddr setter changes it.
    /// </summary>
    private static string _strLoginAddr = DATA_DEFINE.strUrlRoot + "/CK/Accounts/Index?handler=Login";


    /// <summary>
    /// 登录地址
    /// </summary>
    ///不要轻易改动
    public static string strLoginAddr
	{
		set
		{
            _strLoginAddr = value;
        }
		get
		{
            return _strLoginAddr;
        }
	}

	/// <summary>
	/// DEBUG模式
	/// </summary>
	public static int PPP_DEBUG
	{
		// Reads always return 1, and the empty setter discards any value assigned to it.
		get { return 1; }
		set { }
	}

    
    public static bool isDemo = false;
    /// <summary>
    /// Field initializers run before this body, so strVersion ends as "2" and isDemo ends as true.
    /// </summary>
    static PPPGameConfig()
    {
        strAndroidBundleID = "ckgy.client.example";
        strIOSBundleID = "ckgy.client.example";
        strVersion = "2";
        isDemo = true;
        // Both callbacks first assign the same monitor list to VideoPlayerPC.strMonitorSet and
        // then open xiaoquScene, so the list is already set when the scene load is requested.
        UIRootLogin.actionOnLogin = (Account account) =>
        {
            VideoPlayerPC.strMonitorSet = "" +
            "F105_ _1F05_http://stream.iqilu.com/vod_bag_2016//2020/02/16/903BE158056C44fcA9524B118A5BF230/903BE158056C44fcA9524B118A5BF230_H264_mp4_500K.mp4 \r\n" +
            "F101_ _1F01_192.168.50.27 \r\n" +
            "F102_ _1F02_192.168.50.13\r\n" +
            "F103_ _1F03_192.168.50.17\r\n" +
            "F104_ _1F04_192.168.50.26\r\n";
            SceneLoading.OpenScene("xiaoquScene");
        };
        UIRootSceneSerialNumber.actionOnLogin = () =>
        {
            VideoPlayerPC.strMonitorSet = "" +
            "F105_ _1F05_http://stream.iqilu.com/vod_bag_2016//2020/02/16/903BE158056C44fcA9524B118A5BF230/903BE158056C44fcA9524B118A5BF230_H264_mp4_500K.mp4 \r\n" +
            "F101_ _1F01_192.168.50.27 \r\n" +
            "F102_ _1F02_192.168.50.13\r\n" +
            "F103_ _1F03_192.168.50.17\r\n" +
            "F104_ _1F04_192.168.50.26\r\n"; 
            SceneLoading.OpenScene("xiaoquScene");
        };

        // Since isDemo is set to true just above, this branch is taken and the return skips the
        // next assignment, which applies only when isDemo is false at this point.
        if (isDemo)
        {
            strProductName = "CKGYDemo";
            return;
        }
        strProductName = "韮田创客工寓";
    }
}

/*
 * Sends the login request through PPPHttp. On a zero error code it updates the local save and then
 * hands the parsed Account to the caller. On any other code it shows the server message in a
 * single-button dialog and never calls act. getObjWithBytes decodes UTF-8 JSON bytes into any
 * type.
 */
using CKGY.Models;
using LitJson;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 登录和数据解码. 密钥只保存, 不做加密
/// </summary>
public class HttpHelper
{
    static string strPublicKey;
    static string strPrivateKey;

    public static void setPublicKey(string key)
    {
        strPublicKey = key;
    }

    public static void setPrivateKey(string key)
    {
        strPrivateKey = key;
    }

    /// <summary>
    /// 登录成功: 记住(或清掉)账号密码, 再回调; 失败: 弹出服务器的提示
    /// </summary>
    public static void accountLogin(string account, string password, bool remember, Action<Account> act)
    {
        Dictionary<string, string> body = new Dictionary<string, string>();
        body["strAccount"] = account;
        body["strPassword"] = password;
        PPPHttp.get(PPPGameConfig.strLoginAddr, body, (CMD_HTTP ret) =>
        {
            if (ret.iErrCode != 0)
            {
                DialogMgr.instance.PushDialogImmediately(UIDialog.SingleBtnDialog, ret.strMsg);
                return;
            }
            SaveDataLocal.SaveData data = SaveDataLocal.Instance.saveData;
            data.isSaveLocal = remember;
            // When remember is false, the stored account and password are blanked, so values
            // remembered earlier are wiped.
            data.strAccount = remember ? account : "";
            data.strPassword = remember ? password : "";
            // The file is written before act runs, so the callback already sees the updated save.
            SaveDataLocal.Instance.save();
            if (act != null)
                act(JsonMapper.ToObject<Account>(ret.strJsonContent));
        });
    }

    public static T getObjWithBytes<T>(byte[] arrBData)
    {
        return JsonMapper.ToObject<T>(Encoding.UTF8.GetString(arrBData));
    }
}

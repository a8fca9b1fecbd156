/*
 * Serializes the body with LitJson, POSTs it from a PPPRunner coroutine, and always calls back
 * exactly once with a CMD_HTTP. When the request or the parsing fails, that CMD_HTTP is built
 * locally. The callback runs on the main thread after the request has been disposed.
 */
using LitJson;
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// 网络请求: body 转成 JSON POST 出去, 应答是 CMD_HTTP; 失败也回调 (iErrCode 非 0, strMsg 为错误)
/// </summary>
public class PPPHttp
{
    public static void get(string url, object body, Action<CMD_HTTP> callback)
    {
        // A null body is sent as an empty JSON object.
        string strBody = body == null ? "{}" : JsonMapper.ToJson(body);
        PPPRunner.Instance.StartCoroutine(post(url, strBody, callback));
    }

    static IEnumerator post(string url, string strBody, Action<CMD_HTTP> callback)
    {
        CMD_HTTP ret;
        using (UnityWebRequest req = new UnityWebRequest(url, "POST"))
        {
            req.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(strBody));
            req.downloadHandler = new DownloadHandlerBuffer();
            req.SetRequestHeader("Content-Type", "application/json");
            yield return req.SendWebRequest();

            if (req.result != UnityWebRequest.Result.Success)
            {
                // HTTP errors keep their status code, for example 404; failures with no response,
                // such as no connection, use -1.
                ret = new CMD_HTTP() { iErrCode = req.responseCode != 0 ? (int)req.responseCode : -1, strMsg = req.error };
            }
            else
            {
                try
                {
                    ret = JsonMapper.ToObject<CMD_HTTP>(req.downloadHandler.text);
                }
                catch (Exception e)
                {   // 不是 CMD_HTTP 的 JSON
                    ret = new CMD_HTTP() { iErrCode = -2, strMsg = e.Message };
                }
            }
        }
        // A reply that parses to null is also reported with code -2.
        if (ret == null)
            ret = new CMD_HTTP() { iErrCode = -2, strMsg = "empty reply" };
        if (callback != null)
            callback(ret);
    }
}

/*
 * Starts a coroutine on PPPRunner that downloads a texture from the URL and wraps the whole
 * texture in a sprite with a centered pivot for the Image.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// 网络图片: 下载后设为 Image 的 sprite
/// </summary>
public class IconManager
{
    public void setImageWithURL(Image img, string url, Action<bool> onError)
    {
        PPPRunner.Instance.StartCoroutine(download(img, url, onError));
    }

    IEnumerator download(Image img, string url, Action<bool> onError)
    {
        using (UnityWebRequest req = UnityWebRequestTexture.GetTexture(url))
        {
            yield return req.SendWebRequest();
            // Network and HTTP failures call onError(true); a successful download never calls
            // onError.
            if (req.result != UnityWebRequest.Result.Success)
            {   // 下载失败: onError(true)
                if (onError != null)
                    onError(true);
                yield break;
            }
            Texture2D tex = DownloadHandlerTexture.GetContent(req);
            // The Image may be destroyed while the download waits; Unity's bool check then skips
            // the assignment, and onError is not called.
            if (img)
                img.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        }
    }
}

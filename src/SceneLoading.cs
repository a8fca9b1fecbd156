/*
 * Sends scene changes through an intermediate "SceneLoading" scene that shows progress and then
 * loads the target. OpenScene and backScene put the target in the static strCurrentSceneName and
 * keep earlier scenes as a stack in listLastSceneName, then call loadSceneLoading; Start in the
 * loading scene reads that target, so it must be set first. Scenes registered with
 * setAssetBundleSceneNames first get their AssetBundle from a cached file, a download or a local
 * path, and only then does Load run; other scenes load straight from the build. If a download or
 * load fails, the partial file is deleted and backScene returns to the previous scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneLoading : UIRootBase
{
    public Slider SliderProgress;
    public Image imgJindu;

    public Button btnBack;
    public Button btnQuit;

    /// <summary>
    /// 历史场景列表
    /// </summary>
    public static List<string> listLastSceneName = new List<string>();

    /// <summary>
    /// 当前场景
    /// </summary>
    public static string strCurrentSceneName;

    //场景名===> assetbundle下载地址
    public static Dictionary<string, string> dicSceneName_AssetBundleUrl = new Dictionary<string, string>();

    /// <summary>
    /// Set in Start; loadSceneLoading reuses it to restart loading without reloading the loading
    /// scene.
    /// </summary>
    public static SceneLoading instance;

    //打开场景
    public static void OpenScene(string name)
    {
        // Opening the scene that is already active pushes nothing, so the history gets no entry
        // pointing at itself.
        if (SceneManager.GetActiveScene().name.Equals(name))
        {
            return;
        }
        strCurrentSceneName = SceneManager.GetActiveScene().name;
        //当前场景名 == 打算打开的场景名，则直接返回
        if (name.Equals(strCurrentSceneName))
        {
            return;
        }
        try
        {
            if (strCurrentSceneName != null)
            {
                listLastSceneName.Add(strCurrentSceneName);
            }
            else
            {
                listLastSceneName.Add(SceneManager.GetActiveScene().name);
            }
            strCurrentSceneName = name;
            loadSceneLoading();
        }
        catch (Exception) {
            PPP.pppShow(true);
            if (listLastSceneName.Count > 0)
            {
                listLastSceneName.RemoveAt(listLastSceneName.Count - 1);
            }
            strCurrentSceneName = SceneManager.GetActiveScene().name;
        }
    }

    /// <summary>
    /// Cache file for a bundle scene, with no extension: "Room" gives persistentDataPath +
    /// "/Scene/Room". It is both the download target and what gets deleted on failure.
    /// </summary>
    public static string getLocalPath(string strSceneName) {
        string p = Application.persistentDataPath + "/Scene/" + strSceneName;
        Debug.Log(p);
        return p;
    }

    public static void loadSceneLoading() {
        // When already in the loading scene, Start is run again on the live instance; its
        // StopAllCoroutines cancels the previous download or load.
        if (SceneManager.GetActiveScene().name.Equals("SceneLoading") && instance != null)
        {
            instance.Start();
        }
        else
        {
            SceneManager.LoadSceneAsync("SceneLoading");
        }
    }

    private void Start()
    {
        instance = this;
        // 重新进入时停掉上一次的下载和加载
        StopAllCoroutines();
        imgJindu.fillAmount = 0;

        if (strCurrentSceneName!= null && dicSceneName_AssetBundleUrl.ContainsKey(strCurrentSceneName))
        {
            // Bundles from earlier visits are unloaded so the scene's bundle can be loaded again
            // without clashing with a copy still in memory.
            AssetBundle.UnloadAllAssetBundles(true);
        }
        imgJindu.fillAmount = 0;
        
        string strSceneName = strCurrentSceneName;
        if (dicSceneName_AssetBundleUrl.ContainsKey(strSceneName))
        {
            StartCoroutine(UseUnityWebRequest(dicSceneName_AssetBundleUrl[strSceneName], strSceneName));
        }
        else
        {
            StartCoroutine(Load(strSceneName));
        }
    }

    private IEnumerator Load(string strSceneName)
    {
        AsyncOperation ao = SceneManager.LoadSceneAsync(strSceneName);
        if (ao != null)
        {
            // With activation held back, Unity stops reported progress at 0.9; switching it on at
            // that point lets the scene finish and activate.
            ao.allowSceneActivation = false;
            while (!ao.isDone)
            {
                // The fill only ever rises: after a download leaves it at 0.5, it waits until load
                // progress passes 0.5.
                if(ao.progress > imgJindu.fillAmount)
                {
                    imgJindu.fillAmount = ao.progress;
                }

                //加载到90%后允许激活场景
                if (!ao.allowSceneActivation && ao.progress >= 0.9f)
                {
                    ao.allowSceneActivation = true;
                }
                yield return null;
            }
        }
        else
        {
            //打开失败，删除不完整的文件
            if (File.Exists(getLocalPath(strSceneName)))
            {
                File.Delete(getLocalPath(strSceneName));
            }
            //返回
            backScene();
        }
    }

    /// <summary>
    /// Pops the most recent scene and makes it the target; with an empty history it does nothing.
    /// </summary>
    public static void backScene() {
        try
        {
            if (listLastSceneName.Count > 0)
            {
                strCurrentSceneName = listLastSceneName[listLastSceneName.Count - 1];
                listLastSceneName.RemoveAt(listLastSceneName.Count - 1);
                loadSceneLoading();
            }
        }
        catch (Exception) {
            PPP.pppShow(true);
            if (listLastSceneName.Count > 0)
            {
                listLastSceneName.RemoveAt(listLastSceneName.Count - 1);
            }
            strCurrentSceneName = SceneManager.GetActiveScene().name;
        }
    }

    //下载资源AssetBundle
    private IEnumerator UseUnityWebRequest(string path, string strSceneName)
    {
        // A file already at the local path is reused without downloading. Paths not starting with
        // "http" are local bundles, loaded where they are.
        bool isDownload = false;
        string strLocalFilePath = getLocalPath(strSceneName);
        if (File.Exists(strLocalFilePath))
        {
            isDownload = true;
        }
        else
        {
            if (path.StartsWith("http"))
            {
                using (UnityWebRequest request = new UnityWebRequest(path))
                {
                    //设置下载处理程序
                    request.downloadHandler = new DownloadHandlerFile(strLocalFilePath);

                    //发送HTTP请求,异步的
                    request.SendWebRequest();
                    while (!request.isDone)
                    {
                        // Halved so the download fills only the first half of the bar: a download
                        // progress of 0.6 shows as 0.3, and Load fills the rest.
                        imgJindu.fillAmount = request.downloadProgress/2;
                        yield return 1;
                    }
                    // On error isDownload stays false, so Load is never started and only backScene
                    // runs.
                    if (!string.IsNullOrEmpty(request.error))
                    {
                        Debug.Log("[ABDownLoad.download]文件下载失败:" + request.error);
                        //删除不完整的文件
                        if (File.Exists(strLocalFilePath))
                        {
                            File.Delete(strLocalFilePath);
                        }
                        //返回
                        backScene();
                    }
                    else
                    {
                        isDownload = true;
                    }
                }
            }
            else
            {
                // A non-http path is a bundle already on disk and is loaded where it is, not
                // copied to the cache.
                strLocalFilePath = path;
                isDownload = true;
            }
        }
        if (isDownload)
        {
            // The returned bundle is not stored; loading it is enough for LoadSceneAsync to find
            // its scene by name.
            AssetBundle.LoadFromFile(strLocalFilePath);
            //下载完毕，进行场景加载
            StartCoroutine(Load(strSceneName));
        }
    }

    /// <summary>
    /// With no URL the bundles are looked up under the project's data folder: scene "Room" maps to
    /// Application.dataPath + "/AssetBundles/room.unity3d". Such paths do not start with "http", so
    /// they are read in place.
    /// </summary>
    public static void setAssetBundleSceneNames(string[] arrSceneName, string strUrl = "")
    {
        if (string.IsNullOrEmpty(strUrl))
        {
            strUrl = Application.dataPath;
        }
        foreach (string strSceneName in arrSceneName)
        {
            dicSceneName_AssetBundleUrl[strSceneName] = strUrl + "/AssetBundles/" + strSceneName.ToLower() + ".unity3d";
        }
    }

    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnBack))
        {
            SceneLoading.backScene();
            return;
        }

        if (btn.Equals(btnQuit))
        {
            Application.Quit();
            return;
        }
    }
}

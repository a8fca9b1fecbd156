/*
 * Tests SceneLoading, which moves between scenes through an intermediate SceneLoading scene with a
 * progress bar and keeps a back stack in listLastSceneName. Scenes can also come from asset
 * bundles, either downloaded from a server root or read from a local path. The tests check the
 * fall-back when a scene is missing or a download fails or is cancelled. The constructor clears
 * the static back stack and starts in scene A.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneLoadingTests : World
{
    public SceneLoadingTests()
    {
        SceneLoading.listLastSceneName.Clear();
        Scenes.AddScene("A", "a");
        Scenes.AddScene("B", "b");
        Scenes.AddScene("Bundle", "c");
        Player.LoadFirstScene("A");
    }

    static string Scene => SceneManager.GetActiveScene().name;

    static void OpenAndBack(string name)
    {
        SceneLoading.OpenScene(name);
        Wait(() => Scene == "SceneLoading");
        // A scene that cannot be loaded must fall back through the loader to the scene it was
        // opened from.
        Wait(() => Scene == "A");
    }

    [Fact]
    public void OpenSceneGoesThroughTheLoaderAndBackReturns()
    {
        float progress = 0;
        SceneLoading.OpenScene("B");
        Wait(() =>
        {
            if (Scene == "SceneLoading")
            {
                // Progress is sampled while the loader scene is active, since the loader is gone
                // once B loads.
                progress = Find<Image>("SceneLoading/imgJindu").fillAmount;
            }
            return Scene == "B";
        });
        Assert.True(progress > 0);
        // Opening B pushes A onto the stack, and backScene pops it again.
        Assert.Equal(new[] { "A" }, SceneLoading.listLastSceneName);
        SceneLoading.backScene();
        Wait(() => Scene == "A");
        Assert.Empty(SceneLoading.listLastSceneName);
    }

    [Fact]
    public void BackWithoutHistoryStaysAndFailedScenesGoBack()
    {
        SceneLoading.backScene();
        // With an empty stack, back does nothing, and a second of frames confirms the scene stays
        // A.
        Player.RunFor(1);
        Assert.Equal("A", Scene);
        OpenAndBack("Nowhere");
        // No server is expected at this root, so the download fails and the load goes back to A
        // without leaving history.
        SceneLoading.setAssetBundleSceneNames(new[] { "Bundle" }, "http://127.0.0.1:5180");
        OpenAndBack("Bundle");
        Assert.Empty(SceneLoading.listLastSceneName);
        Assert.False(File.Exists(SceneLoading.getLocalPath("Bundle")));
        // Once a file exists at the bundle's local path, the scene loads from it without
        // downloading.
        File.WriteAllText(SceneLoading.getLocalPath("Bundle"), "");
        SceneLoading.OpenScene("Bundle");
        Wait(() => Scene == "Bundle");
    }

    [Fact]
    public void BundlesUnderTheDataFolderLoadFromThere()
    {
        Scenes.AddScene("Local", "d");
        // With no server root, the bundle is looked up under dataPath/AssetBundles as the
        // lower-cased name with .unity3d.
        SceneLoading.setAssetBundleSceneNames(new[] { "Local" });
        Directory.CreateDirectory(Application.dataPath + "/AssetBundles");
        File.WriteAllText(Application.dataPath + "/AssetBundles/local.unity3d", "");
        SceneLoading.OpenScene("Local");
        Wait(() => Scene == "Local");
    }

    [Fact]
    public void BackDuringADownloadDropsIt()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Scenes.AddScene("Far", "f");
        // Port 0 lets the OS choose a free port. The listener acts as the server, so the test
        // decides when the download gets its answer.
        SceneLoading.setAssetBundleSceneNames(new[] { "Far" }, "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        SceneLoading.OpenScene("Far");
        Task<TcpClient> accept = listener.AcceptTcpClientAsync();
        Wait(() => accept.IsCompleted);
        // Back is pressed while the request is still pending, and the reply sent afterwards must
        // be ignored.
        Click("SceneLoading/btnBack");
        using (TcpClient client = accept.Result)
        {
            client.GetStream().Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 1\r\n\r\nx"));
            // The pause gives the reply time to arrive before checking that it did not load Far
            // and that B still opens.
            Thread.Sleep(300);
            Wait(() => Scene == "A");
            SceneLoading.OpenScene("B");
            Wait(() => Scene == "B");
        }
        listener.Stop();
    }
}

using System.IO;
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
                progress = Find<Image>("SceneLoading/imgJindu").fillAmount;
            }
            return Scene == "B";
        });
        Assert.True(progress > 0);
        Assert.Equal(new[] { "A" }, SceneLoading.listLastSceneName);
        SceneLoading.backScene();
        Wait(() => Scene == "A");
        Assert.Empty(SceneLoading.listLastSceneName);
    }

    [Fact]
    public void BackWithoutHistoryStaysAndFailedScenesGoBack()
    {
        SceneLoading.backScene();
        Player.RunFor(1);
        Assert.Equal("A", Scene);
        OpenAndBack("Nowhere");
        SceneLoading.setAssetBundleSceneNames(new[] { "Bundle" }, "http://127.0.0.1:5180");
        OpenAndBack("Bundle");
        Assert.Empty(SceneLoading.listLastSceneName);
        Assert.False(File.Exists(SceneLoading.getLocalPath("Bundle")));
        File.WriteAllText(SceneLoading.getLocalPath("Bundle"), "");
        SceneLoading.OpenScene("Bundle");
        Wait(() => Scene == "Bundle");
    }
}

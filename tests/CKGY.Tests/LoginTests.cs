/*
 * Drives the login scene end to end: signing in, the on-screen keyboard process, the remember
 * toggle with its timed sign-in, and the editor-only helper buttons. The constructor puts
 * stubs/osk ahead on PATH, so the keyboard the login UI starts is a process named osk that the
 * tests can count. It then turns demo mode off and loads SceneLogin. Dispose turns demo mode back
 * on before the inherited cleanup. The tests watch the active scene name and the osk process
 * count.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class LoginTests : World, IDisposable
{
    public LoginTests()
    {
        // The path climbs five levels up from the test binaries to stubs/osk. The Contains check
        // keeps PATH from growing each time a test instance is built.
        string osk = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/osk"));
        string path = Environment.GetEnvironmentVariable("PATH");
        if (!path.Contains(osk))
        {
            // The colon separator assumes a Unix-style PATH.
            Environment.SetEnvironmentVariable("PATH", osk + ":" + path);
        }
        PPPGameConfig.isDemo = false;
        Scenes.AddScene("xiaoquScene", "xiaoqu");
        Player.LoadFirstScene("SceneLogin");
        Player.Frame();
    }

    void IDisposable.Dispose()
    {
        PPPGameConfig.isDemo = true;
        // The explicit interface method restores the flag first, then calls the inherited Dispose.
        Dispose();
    }

    static string Scene => SceneManager.GetActiveScene().name;
    static int Osk => Process.GetProcessesByName("osk").Length;

    static void SignIn(string password)
    {
        Find<InputField>("UIRootLogin/inputAccount").text = "admin";
        Find<InputField>("UIRootLogin/inputPassword").text = password;
        Click("UIRootLogin/btnSignIn");
    }

    [Fact]
    public void GoodAccountEndsTheKeyboardAndOpensTheOverview()
    {
        VideoPlayerPC.strMonitorSet = "";
        Player.Click(Find("UIRootLogin/inputPassword"));
        // Focusing the password field must start the keyboard process. A good sign-in must end it
        // again.
        Wait(() => Osk > 0);
        SignIn("ck123456");
        Wait(() => Scene == "xiaoquScene");
        Wait(() => Osk == 0);
        // The empty monitor list is expected to be filled during sign-in with entries starting
        // F105_.
        Assert.StartsWith("F105_", VideoPlayerPC.strMonitorSet);
    }

    [Fact]
    public void WrongPasswordStaysAndARememberedAccountSignsInAfterTenSeconds()
    {
        Player.Click(Find("UIRootLogin/togJiZhu"));
        // Ticking the toggle must be written to savedata.json at once, before any sign-in.
        Assert.Contains("\"isSaveLocal\":true", File.ReadAllText(Path.Combine(Player.persistentDataPath, "savedata.json")));
        SignIn("bad");
        Wait(() => Object.FindObjectOfType<SingleBtnDialog>() != null);
        Assert.Equal("账号或密码错误", Object.FindObjectOfType<SingleBtnDialog>().txtMsg.text);
        Assert.Equal("SceneLogin", Scene);
        SignIn("ck123456");
        Wait(() => Scene == "xiaoquScene");
        Player.LoadFirstScene("SceneLogin");
        Player.Frame();
        Assert.Equal("ck123456", Find<InputField>("UIRootLogin/inputPassword").text);
        // 9.5 seconds is just under the ten-second delay of the remembered account's sign-in, so
        // the scene is still the login one. The next Wait lets the delay run out.
        Player.RunFor(9.5f);
        Assert.Equal("SceneLogin", Scene);
        Wait(() => Scene == "xiaoquScene");
        Player.LoadFirstScene("SceneLogin");
        Player.Frame();
        Player.Click(Find("UIRootLogin/togJiZhu"));
        // Unticking the toggle must cancel the timed sign-in. Twelve seconds is past the delay,
        // and the scene must not change.
        Assert.False(Player.RunUntil(() => Scene == "xiaoquScene", 12));
    }

    [Fact]
    public void QuitQuitsAndClearLineEndActsOnlyInTheMacEditor()
    {
        string cwd = Directory.GetCurrentDirectory(), file = Path.Combine(Player.persistentDataPath, "Assets", "a.cs");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, "a\r\nb");
        // The current directory moves to persistentDataPath so the button's relative Assets folder
        // is the one holding the test file. The finally block restores it for later tests.
        Directory.SetCurrentDirectory(Player.persistentDataPath);
        try
        {
            // isEditor alone is not enough: without the Mac editor platform, the CRLF file must
            // stay untouched.
            Player.isEditor = true;
            Click("UIRootLogin/btnClearLineEnd");
            Assert.Equal("a\r\nb", File.ReadAllText(file));
            Player.platform = RuntimePlatform.OSXEditor;
            Click("UIRootLogin/btnClearLineEnd");
            Assert.Equal("a\nb", File.ReadAllText(file));
        }
        finally
        {
            Directory.SetCurrentDirectory(cwd);
        }
        Click("UIRootLogin/btnQuit");
        // The quit button is checked through the quitRequested flag.
        Assert.True(Player.quitRequested);
    }
}

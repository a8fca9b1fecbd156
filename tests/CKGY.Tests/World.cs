using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One replacement server on 127.0.0.1 for the run (the URLs are read once), a clean Player and data folder for
/// each test, and the scenes of the start registered.
/// </summary>
public abstract class World : IDisposable
{
    static World()
    {
        Environment.SetEnvironmentVariable("CKGY_URL_ROOT", "http://127.0.0.1:5180");
        Environment.SetEnvironmentVariable("CKGY_SOCKET", "127.0.0.1:5181");
        ServerApp.Start(5180, 5181);
    }

    protected World()
    {
        Player.Reset();
        Player.persistentDataPath = Directory.CreateTempSubdirectory("ckgy").FullName;
        Scenes.Register();
    }

    public void Dispose()
    {
        Player.Reset();
    }

    protected static GameObject Find(string path)
    {
        return GameObject.Find(path);
    }

    protected static T Find<T>(string path) where T : Component
    {
        return GameObject.Find(path).GetComponent<T>();
    }

    protected static void Click(string path)
    {
        Find<Button>(path).onClick.Invoke();
    }

    /// <summary>Steps frames until cond holds; fails the test after 60 s of game time.</summary>
    protected static void Wait(Func<bool> cond)
    {
        Assert.True(Player.RunUntil(cond, 60), "timed out");
    }

    /// <summary>The rooms from the server, as the app caches them.</summary>
    protected static void LoadRooms()
    {
        Wait(() => DATA_DEFINE.listData.Count > 0);
    }
}

/*
 * Checks that a run starting at SceneLogin passes through SceneLoading and stops at
 * SceneSerialNumber, recording each distinct active scene once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : World
{
    [Fact]
    public void DemoStartGoesThroughTheLoaderToTheShutLicenceGate()
    {
        var scenes = new List<string>();
        Player.LoadFirstScene("SceneLogin");
        // The predicate always returns false, so the run lasts the whole limit of 30.
        Player.RunUntil(() =>
        {
            string name = SceneManager.GetActiveScene().name;
            if (scenes.Count == 0 || scenes[scenes.Count - 1] != name)
            {
                scenes.Add(name);
            }
            return false;
        }, 30);
        Assert.Equal(new[] { "SceneLogin", "SceneLoading", "SceneSerialNumber" }, scenes);
    }
}

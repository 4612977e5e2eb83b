using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program afresh through the host and drives it with typed commands.
public class JobTests
{
    readonly StringWriter log = new StringWriter();

    public JobTests()
    {
        Console.SetOut(log);
        Host.Start("http://127.0.0.1:1/sheet");
    }

    static string Do(params string[] commands)
    {
        string screen = null;
        foreach (var command in commands) screen = Host.Do(command);
        return screen;
    }
    static int Pref(string key) => PlayerPrefs.GetInt(key);
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void J8_LoadingStoresTheLevelsMapAndTargetThenOpensPlayarea()
    {
        Do("wait 3", "click SelectLevel.Select 1", "wait 0.1");
        Assert.Equal(("Loading", 2, 120), (Scene, Pref("MapLevel"), Pref("TargetTime")));
        Do("wait 2.85");
        Assert.Equal("Loading", Scene);
        Do("wait 0.1");
        Assert.Equal("Playarea", Scene);
    }
}

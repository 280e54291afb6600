using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/JOBS.md, each through the host as a user types it.
public class JobTests
{
    // Each test is a new run.
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
    }

    // Starts the host on the scene, types the commands and returns what it printed.
    static string Run(string scene, params string[] commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader(string.Join("\n", commands)));
        Program.Main(new[] { scene });
        return output.ToString();
    }

    static GameObject Find(string name) => SceneManager.objects.First(g => g.name == name);
    static T Get<T>(string name) => Find(name).GetComponent<T>();

    [Fact]
    public void LoadingScreenFillsThenOpensMainMenu()
    {
        Run("Loading", "wait 5");
        Assert.Equal("50%", Get<Text>("TextInicator").text);
        Assert.Equal(0.5f, Get<Image>("LoadingBar").fillAmount, 3);
        Run("Loading", "wait 11");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}

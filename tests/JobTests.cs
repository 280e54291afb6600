/*
 * Drives the console host the way a user types into it, and checks both the printed text and the
 * scene objects left behind. Run redirects Console input and output, calls Program.Main with a
 * scene name and returns the text once input runs out or the game quits. The lookup helpers then
 * read SceneManager.objects of whichever scene was loaded last. Each Run rebuilds its scene from
 * nothing, but PlayerPrefs and Time.timeScale are static and survive. So within one test an
 * earlier Run's unlocks and progress shape later ones, and the constructor resets both between
 * tests.
 */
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
        // Time.timeAsDouble is not reset and keeps counting across runs and tests.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
    }

    // Starts the host on the scene, types the commands and returns what it printed.
    static string Run(string scene, params string[] commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        // Commands go in one per line. Console.ReadLine gives null after the last one, which ends
        // Main's loop.
        Console.SetIn(new StringReader(string.Join("\n", commands)));
        Program.Main(new[] { scene });
        return output.ToString();
    }

    /// <summary>
    /// Throws if the last-loaded scene has no object of that name; with duplicate names, the first
    /// in load order wins.
    /// </summary>
    static GameObject Find(string name) => SceneManager.objects.First(g => g.name == name);
    static T Get<T>(string name) => Find(name).GetComponent<T>();

    /// <summary>
    /// Checks activeSelf, so an object under an inactive parent still counts as active.
    /// </summary>
    static string[] Active(params string[] names) => names.Where(n => Find(n).activeSelf).ToArray();
    static Vector3 At(string name) => Find(name).transform.position;
    static Vector3 Facing(string name) => Find(name).transform.rotation.eulerAngles;
    static bool Held(string bus) => Get<Rigidbody>(bus).isKinematic && !Get<RCC_CarControllerV3>(bus).enabled;

    [Fact]
    public void LoadingScreenFillsThenOpensMainMenu()
    {
        // Wait 5 runs 50 frames of 0.1 s, and the 50% reading is taken after them.
        Run("Loading", "wait 5");
        Assert.Equal("50%", Get<Text>("TextInicator").text);
        Assert.Equal(0.5f, Get<Image>("LoadingBar").fillAmount, 3);
        Assert.True(Find("TextLoading").activeSelf);
        // Each Run reloads Loading from the start, so this counts 105 frames from zero, not on top
        // of the earlier 50.
        Run("Loading", "wait 10.5");
        Assert.False(Find("TextLoading").activeSelf);
        var output = Run("Loading", "wait 11");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Contains("HideNativeBanner(defaultBanner)\nAdsManager.ShowAd(LAVEL_COMPLETE)", output);
    }

    [Fact]
    public void MainMenuButtons()
    {
        // Exit raises Application.quitting, which stops input after that command's frame.
        // NewGameBtn is never read, the output ends with the quit lines, and the next Run types
        // NewGameBtn alone.
        var output = Run("MainMenu", "MainMenuScript.Rate", "MainMenuScript.MoreBtn", "MainMenuScript.ShareBtn", "MainMenuScript.Exit", "MainMenuScript.NewGameBtn");
        Assert.Contains("ShowAd(BACK_MENU)\nApplication.OpenURL https://play.google.com/store/apps/details?id=", output);
        Assert.Contains("ShowAd(MAIN_MENU)\nApplication.OpenURL https://play.google.com/store/apps/developer?id=", output);
        Assert.Contains("currentActivity.startActivity(android.content.Intent[setAction(android.content.Intent.ACTION_SEND); setType(text/plain); "
            + "putExtra(android.content.Intent.EXTRA_SUBJECT, ", output);
        Assert.Contains("putExtra(android.content.Intent.EXTRA_TEXT, market://details?id=", output);
        Assert.EndsWith("AdsManager.ShowAd(QUIT)\nApplication.Quit\n", output);
        Run("MainMenu", "MainMenuScript.NewGameBtn");
        Assert.Equal("Bus Selection", Application.loadedLevelName);
    }

    [Fact]
    public void BusSelectionWrapsUnlocksAndSelects()
    {
        string[] buses = { "Bus0", "Bus1", "Bus2" };
        // With PlayerPrefs empty, Previous from the opening bus wraps to Bus2, which shows the
        // video and lock controls instead of SelectBtn.
        Run("Bus Selection", "BusSelector.Previous");
        Assert.Equal(new[] { "Bus2" }, Active(buses));
        Assert.Equal(new[] { "WatchVideoBtn", "LockImage" }, Active("WatchVideoBtn", "LockImage", "SelectBtn"));
        // Previous, Next, Next goes from Bus0 to Bus2, back to Bus0, then to Bus1, where unlock
        // runs.
        Run("Bus Selection", "BusSelector.Previous", "BusSelector.Next", "BusSelector.Next", "BusSelector.unlock");
        Assert.Equal(new[] { "Bus1" }, Active(buses));
        Assert.Equal(new[] { "SelectBtn" }, Active("WatchVideoBtn", "LockImage", "SelectBtn"));
        Run("Bus Selection", "BusSelector.Next", "BusSelector.Select", "LevelSelections.OnlevelClick 0");
        Assert.Equal(new[] { "Bus1" }, Active(buses));
        Assert.Equal(Find("Bus1").transform, Get<RCC_Camera>("Main Camera").playerCar);
        Run("Bus Selection", "BusSelector.Back");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void LevelSelectionOpensOnlyUnlockedLevels()
    {
        // Level 1 is locked on a fresh run, so the click only shows an ad and the scene stays.
        var output = Run("LevelSelection", "LevelSelections.OnlevelClick 1");
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        Assert.Contains("ShowAd(LEVEL_SELECTION)", output);
        Assert.Equal(new[] { "LevelText0", "LockImage1", "LockImage2" },
            Active("LevelText0", "LevelText1", "LevelText2", "LockImage0", "LockImage1", "LockImage2"));
        Run("LevelSelection", "LevelSelections.OnlevelClick 0");
        Assert.Equal("first day", Application.loadedLevelName);
    }

    [Fact]
    public void PlayALevel()
    {
        // Level 0 places Bus0 on BusPoint0 at (0,0,0) and the passenger on PassengerPoint0 at
        // (5,0,30).
        Run("first day", "trigger BusStop");
        foreach (var (thing, point) in new[] { ("Bus0", "BusPoint0"), ("Passenger", "PassengerPoint0"), ("PickPlace", "PickPoint0"), ("DropPlace", "DropPoint0") })
            Assert.Equal(At(point), At(thing));
        Assert.True(Held("Bus0"));
        Assert.True(Find("WaitingPanel").activeSelf);
        Assert.All(new[] { "Walker0", "Walker1", "Walker2", "Walker3" }, w => Assert.True(Get<Animator>(w).bools["Walk"]));
        // Each Run rebuilds the scene, so reaching a later step means typing the earlier triggers
        // again first.
        Run("first day", "trigger BusStop", "trigger GetBus");
        Assert.Equal(new[] { "DropPlace", "Arrow0" }, Active("DropPlace", "Arrow0", "PickPlace", "WaitingPanel", "Passenger"));
        Assert.False(Held("Bus0") || Get<Rigidbody>("Bus0").isKinematic);
        // Drive puts the bus at (3,0,88), near DropPoint0 at (0,0,90). After LevelComplete the
        // passenger stands where the bus is.
        var output = Run("first day", "trigger GetBus", "drive 3 0 88", "trigger LevelComplete");
        Assert.Contains("ShowAd(LAVEL_COMPLETE)", output);
        Assert.True(Find("LevelCompletePanel").activeSelf && Held("Bus0"));
        Assert.Equal(new Vector3(3, 0, 88), At("Passenger"));
        // Level 1 opens now because the progress from the run above stays in PlayerPrefs. Its bus
        // point, BusPoint1, is at (100,0,0).
        Run("LevelSelection", "LevelSelections.OnlevelClick 1");
        Assert.Equal(At("BusPoint1"), At("Bus0"));
        // NextLevel switches the same scene to level 2: BusPoint2 at (200,0,0) and PassengerPoint2
        // at (205,0,30).
        Run("first day", "LevelComplete.NextLevel");
        Assert.Equal(At("BusPoint2"), At("Bus0"));
        Assert.Equal(At("PassengerPoint2"), At("Passenger"));
        // The Cliff trigger is found by its tag alone; its place at (50,0,50) plays no part.
        Run("first day", "trigger GameOver");
        Assert.True(Find("GameOverPanel").activeSelf && Held("Bus0"));
    }

    [Fact]
    public void ArrowFollowsTheWaypoints()
    {
        Run("first day", "trigger GetBus");
        // The arrow sits at (0,3,0) and FirstWayPoint0 at (0,0,50). LookAt gives a pitch of
        // -atan2(-3, 50), about 3.4 degrees, and a yaw of atan2(0, 50), which is 0.
        Assert.Equal("(3.4, 0.0, 0.0)", Facing("Arrow0").ToString());
        Run("first day", "trigger GetBus", "drive 0 0 50");
        // From the arrow at (0,3,50) toward SecondWayPoint0 at (20,0,70), d is (20,-3,20). That
        // gives a yaw of atan2(20, 20) = 45 and a pitch of -atan2(-3, 28.28), about 6.1.
        Assert.Equal("(6.1, 45.0, 0.0)", Facing("Arrow0").ToString());
        var output = Run("first day", "trigger GetBus", "drive 0 0 45", "drive 20 0 70", "drive 30 0 60");
        Assert.DoesNotContain("Exception", output);
        // From the arrow at (30,3,60) toward SecondWayPoint0, the yaw is atan2(-10, 10) = -45,
        // which wraps to 315.
        Assert.Equal(315, Facing("Arrow0").y, 1);
    }

    [Fact]
    public void PauseResumeRestartAndLeave()
    {
        var output = Run("first day", "PauseScript.pause", "PauseScript.Resume", "PauseScript.pause");
        // At timeScale 0, deltaTime is 0, so Time.timeAsDouble stands still and no Invoke comes
        // due, though each command still runs a frame.
        Assert.EndsWith("HideNativeBanner(defaultBanner)\nAdsManager.ShowAd(GAME_PAUSED)\n", output);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("PausePanel").activeSelf);
        Run("first day", "PauseScript.pause", "PauseScript.Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find("PausePanel").activeSelf);
        // The host never resets timeScale, so the value after Restart comes from the scripts
        // alone.
        output = Run("first day", "PauseScript.pause", "LevelSelections.Restart");
        Assert.Contains("LoadScene first day\nAdsManager.ShowAd(BACK_MENU)", output);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find("PausePanel").activeSelf);
        Run("first day", "LevelSelections.Home");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Run("first day", "LevelComplete.NextLevel", "LevelSelections.NextLevel");
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void TurningPropTurnsSpeedDegreesAFrame()
    {
        // Wait 1 is 10 frames of 0.1 s, so the 2 degrees are ten frames of turning.
        Run("Bus Selection", "wait 1");
        Assert.Equal(2, Facing("Turntable").y, 3);
    }

    [Fact]
    public void AdsTestPanel()
    {
        // Key Escape holds Escape for one frame, and the quit comes in that frame, so RANDOM is
        // never read. The lowercase unityrewarded prints nothing, as the expected output shows.
        var output = Run("AdsDemo", "AdsManagerDemo.OnClick UNITYREWARDED", "AdsManagerDemo.OnClick ADMOBBANNER",
            "AdsManagerDemo.OnClick ADMOBBANNERHIDE", "AdsManagerDemo.OnClick unityrewarded", "key Escape", "AdsManagerDemo.OnClick RANDOM");
        Assert.Equal("AdsManager.ShowUnityRewarded()\nAdsManager.ShowRelativeBannerAd(Banner, BOTTOM_CENTER, 30, defaultBanner)\n"
            + "AdsManager.HideAdmobBanner(defaultBanner)\nApplication.Quit\n", output);
        Assert.Equal("Congratulations!\nYou earned Cash", Get<Text>("Text").text);
    }
}

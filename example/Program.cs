// The host's part, since Unity can't run here: builds each scene's objects with their fields wired as
// a scene would, runs frames of 0.1 s and turns typed commands into taps and triggers (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Keeps the run's state in statics, so Main can be called again in one process, as the tests do.
/// Each call resets quit, and Load clears the objects, pending Invoke calls and started set of the
/// previous scene. PlayerPrefs and Time.timeScale are never reset here and carry over.
/// </summary>
public static class Program
{
    /// <summary>
    /// Holds the behaviours whose Start has run. Update goes only to these, and Load empties the
    /// set so each new scene's scripts start afresh.
    /// </summary>
    static readonly HashSet<MonoBehaviour> started = new();
    static bool quit;

    static Program()
    {
        // The array order gives the indexes behind Application.loadedLevel and LoadLevel(int).
        // AdsDemo is missing from it, so loadedLevel is -1 in that scene.
        SceneManager.scenesInBuild = new[] { "Loading", "MainMenu", "Bus Selection", "LevelSelection", "first day" };
        // Application.Quit raises quitting, which ends the input loop once the current command's
        // frame has run.
        Application.quitting += () => quit = true;
    }

    public static void Main(string[] args)
    {
        quit = false;
        Load(args.Length > 0 ? args[0] : "Loading");
        string line;
        while (!quit && (line = Console.ReadLine()) != null) Do(line);
    }

    static void Do(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // The bus is looked up before the command runs: it is the first active LevelComplete, and
        // it is null outside first day. There, drive and a found trigger throw a
        // NullReferenceException, which the catch below reports as "can't do here".
        var bus = All<LevelComplete>().FirstOrDefault(b => b.gameObject.activeInHierarchy);
        string error = null;
        try
        {
            switch (w[0])
            {
                case "wait":
                    // The frame count is seconds divided by unscaledDeltaTime, rounded. For
                    // example, wait 5 is 50 frames and wait 0.04 is none. Frames still step while
                    // timeScale is 0. Wait returns without the extra frame and without clearing
                    // held keys.
                    for (var n = Math.Round(double.Parse(w[1]) / Time.unscaledDeltaTime); n > 0 && !quit; n--) Frame();
                    return;
                case "look": Look(); break;
                // The key stays held through the next frame only; Input.held is cleared after it.
                case "key": Input.held.Add(Enum.Parse<KeyCode>(w[1])); break;
                // The bus is moved by position alone. Its Arrow child follows, since a child's
                // position is its parent's plus its local offset.
                case "drive": bus.transform.position = new Vector3(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3])); break;
                case "trigger":
                    // Takes the first active object with that tag, by SceneManager.objects order,
                    // whatever its distance from the bus.
                    var other = SceneManager.objects.FirstOrDefault(g => g.activeInHierarchy && g.CompareTag(w[1]))?.GetComponent<Collider>();
                    if (other == null) error = "no active trigger tagged " + w[1];
                    else Call(bus, "OnTriggerEnter", other);
                    break;
                default: error = Tap(w); break;
            }
        }
        catch (Exception) { error = "can't do here: " + line; }
        // On an error no frame runs, so the failed command changes no time or state.
        if (error != null)
        {
            Console.WriteLine(error);
            return;
        }
        // Every successful command except wait is followed by one frame, so a tap's effects, and
        // any scene load it asked for, are in place before the next command.
        Frame();
        Input.held.Clear();
    }

    // A button wired to a public method of the active component of that class.
    static string Tap(string[] w)
    {
        var name = w[0].Split('.');
        if (name.Length != 2) return "unknown command: " + w[0];
        // Takes the first active behaviour whose class name matches exactly. GetMethod(name)
        // throws AmbiguousMatchException for an overloaded method, which Do reports as "can't do
        // here".
        var target = All<MonoBehaviour>().FirstOrDefault(b => b.gameObject.activeInHierarchy && b.GetType().Name == name[0]);
        if (target == null) return "no active " + name[0];
        if (target.GetType().GetMethod(name[1]) == null) return name[0] + " has no method " + name[1];
        // Words that parse as int are passed as int, so OnlevelClick 1 gets the integer 1; other
        // words stay strings. A wrong count or type makes Invoke throw a
        // non-TargetInvocationException that reaches Do's catch.
        Call(target, name[1], w.Skip(1).Select(a => int.TryParse(a, out var n) ? (object)n : a).ToArray());
        return null;
    }

    /// <summary>
    /// Returns a snapshot in SceneManager.objects order, then component order. Objects a script
    /// adds during a Start or Update pass are not visited in that pass.
    /// </summary>
    static List<T> All<T>() => SceneManager.objects.SelectMany(g => g.GetComponents<T>()).ToList();

    // An exception from a script is printed and the run goes on, as in Unity's console.
    static void Call(object target, string method, params object[] args)
    {
        // Also finds private methods, so Start, Update and OnTriggerEnter may be private. A class
        // without the method is skipped silently through the null check.
        try { target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args); }
        catch (TargetInvocationException e) { Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
    }

    // Start once on each behaviour that is active and enabled and hasn't started.
    static void Start()
    {
        // started.Add is false for a behaviour already started, so Start runs once per behaviour
        // per load. A behaviour that was inactive at load starts on the first frame it is active
        // and enabled.
        foreach (var b in All<MonoBehaviour>()) if (b.isActiveAndEnabled && started.Add(b)) Call(b, "Start");
    }

    static void Frame()
    {
        // A frame runs in this order: Start for newcomers, Update, the time step, due Invoke
        // calls, then any requested scene load.
        Start();
        foreach (var b in All<MonoBehaviour>()) if (b.isActiveAndEnabled && started.Contains(b)) Call(b, "Update");
        // This is scaled time. With timeScale 0 it stands still, so Invoke calls do not come due
        // while paused.
        Time.timeAsDouble += Time.deltaTime;
        // Uses a snapshot of the due calls, so an Invoke made by an invoked method waits at least
        // until the next frame.
        foreach (var i in MonoBehaviour.invokes.Where(i => i.time <= Time.timeAsDouble).ToList())
        {
            MonoBehaviour.invokes.Remove(i);
            Call(i.target, i.method);
        }
        // The load happens after this frame's Update and Invoke calls; if LoadScene was called
        // twice, only the last name is loaded.
        if (SceneManager.pending != null) Load(SceneManager.pending);
    }

    static void Look()
    {
        Console.WriteLine($"scene {Application.loadedLevelName}, timeScale {Time.timeScale}");
        foreach (var g in SceneManager.objects)
            Console.WriteLine($"{g.name} {(g.activeSelf ? "active" : "inactive")} at {g.transform.position} rotation {g.transform.rotation}"
                + string.Concat(g.GetComponents<Component>().Select(Part)));
    }

    /// <summary>
    /// The Text, Image and Animator cases must come before the Behaviour case, since all three
    /// derive from it. Transform, Collider and other plain components print nothing.
    /// </summary>
    static string Part(Component c) => c switch
    {
        Text t => $"; Text \"{t.text}\"",
        Image i => $"; Image fill {i.fillAmount}",
        Animator a => "; Animator " + string.Join(" ", a.bools.Select(p => $"{p.Key}={p.Value}")),
        Rigidbody r => $"; Rigidbody kinematic {r.isKinematic}",
        RCC_Camera k => $"; RCC_Camera target {k.playerCar?.name}",
        Behaviour b => $"; {b.GetType().Name} {(b.enabled ? "enabled" : "disabled")}",
        _ => ""
    };

    /// <summary>
    /// The parent is set before the position, so at is a world position. For example, Arrow0 at
    /// (0,3,0) under a bus at the origin gets the local offset (0,3,0). Every object is registered
    /// in SceneManager.objects, where All, trigger and Look find it.
    /// </summary>
    static GameObject Obj(string name, Vector3 at = default, Transform parent = null, bool active = true, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        g.transform.position = at;
        g.SetActive(active);
        SceneManager.objects.Add(g);
        return g;
    }

    static T Add<T>(string name) where T : Component, new() => Obj(name).AddComponent<T>();
    /// <summary>
    /// Makes exactly three items, for indexes 0 to 2, one per level or bus.
    /// </summary>
    static T[] Levels<T>(Func<int, T> make) => Enumerable.Range(0, 3).Select(make).ToArray();

    // A trigger the bus can drive into, found by its tag.
    static GameObject Trigger(string name, string tag, Vector3 at = default)
    {
        var g = Obj(name, at, tag: tag);
        g.AddComponent<Collider>();
        return g;
    }

    // Throws away the scene's objects and builds the named scene, whose scripts start before it shows;
    // PlayerPrefs and AdsManager live on.
    static void Load(string scene)
    {
        // Pending is cleared first, so a LoadScene made by a Start during this load is carried out
        // at the end of the next frame.
        SceneManager.pending = null;
        SceneManager.objects.Clear();
        MonoBehaviour.invokes.Clear();
        started.Clear();
        Application.loadedLevelName = scene;
        switch (scene)
        {
            case "Loading":
                var loader = Add<LevelLoader>("LevelLoader");
                // The field is non-public, so it is set through reflection. If it is not found,
                // GetField gives null and SetValue throws.
                typeof(LevelLoader).GetField("speed", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(loader, 10f);
                loader.LoadingBar = Add<Image>("LoadingBar").transform;
                loader.TextInicator = Add<Text>("TextInicator").transform;
                loader.TextLoading = Obj("TextLoading").transform;
                break;
            case "MainMenu":
                Add<MainMenuScript>("MainMenu");
                break;
            case "Bus Selection":
                var selector = Add<BusSelector>("BusSelector");
                selector.buses = Levels(i => Obj("Bus" + i));
                selector.WatchVideoBtn = Obj("WatchVideoBtn");
                selector.LockImage = Obj("LockImage");
                selector.SelectBtn = Obj("SelectBtn");
                Add<Roation>("Turntable");
                break;
            case "LevelSelection":
                var levelMenu = Add<LevelSelections>("LevelSelections");
                levelMenu.image = Levels(i => Obj("LockImage" + i));
                levelMenu.LevelText = Levels(i => Obj("LevelText" + i));
                break;
            case "first day":
                FirstDay();
                break;
            case "AdsDemo":
                Add<AdsManagerDemo>("AdsManagerDemo");
                break;
            default:
                Console.WriteLine("no scene " + scene);
                break;
        }
        // The new scene's scripts start before the next command or the rest of the frame that
        // loaded it.
        Start();
    }

    static void FirstDay()
    {
        var camera = Obj("Main Camera");
        camera.AddComponent<RCC_Camera>();
        var controller = camera.AddComponent<Controller>();
        var passenger = Trigger("Passenger", "GetBus");
        // All four walkers are separate objects, each holding only an Animator.
        var walkers = Enumerable.Range(0, 4).Select(i => Add<Animator>("Walker" + i)).ToArray();
        // These panels start inactive; LevelComplete decides which one shows.
        var levelCompletePanel = Obj("LevelCompletePanel", active: false);
        var gameOverPanel = Obj("GameOverPanel", active: false);
        var waitingPanel = Obj("WaitingPanel", active: false);
        var pickPlace = Trigger("PickPlace", "BusStop");
        var dropPlace = Trigger("DropPlace", "LevelComplete");
        // Triggers are found by tag only, so this position matters only to Look.
        Trigger("Cliff", "GameOver", new Vector3(50, 0, 50));
        // Each level's points, 100 units apart along x.
        GameObject[] Points(string name, float x, float z) => Levels(l => Obj(name + l, new Vector3(100 * l + x, 0, z)));
        // For example, PassengerPoint1 lies at (105,0,30) and DropPoint2 at (200,0,90).
        var busPoints = Points("BusPoint", 0, 0);
        var passengerPoints = Points("PassengerPoint", 5, 30);
        var pickPoints = Points("PickPoint", 0, 30);
        var dropPoints = Points("DropPoint", 0, 90);
        var firstWayPoints = Points("FirstWayPoint", 0, 50);
        var secondWayPoints = Points("SecondWayPoint", 20, 70);
        // Level 0's arrow path runs through (0,0,50), then (20,0,70).
        var levels = Levels(l => new levels { wayPoints = new[] { firstWayPoints[l].transform, secondWayPoints[l].transform } });
        controller.Buses = Levels(b =>
        {
            // All three buses start inactive and share the passenger, walkers, panels, triggers
            // and point arrays wired below.
            var bus = Obj("Bus" + b, active: false);
            var level = bus.AddComponent<LevelComplete>();
            bus.AddComponent<RCC_CarControllerV3>();
            bus.AddComponent<Rigidbody>();
            var arrow = Obj("Arrow" + b, new Vector3(0, 3, 0), bus.transform);
            arrow.AddComponent<WayPoints>().MyLevels = levels;
            level.passanger = passenger;
            (level.Anim0, level.Anim1, level.Anim2, level.Anim3) = (walkers[0], walkers[1], walkers[2], walkers[3]);
            level.LevelCompletePanel = levelCompletePanel;
            level.GameOverPanel = gameOverPanel;
            level.WaitingPanel = waitingPanel;
            level.DirctionalArrow = arrow;
            level.PickPlace = pickPlace;
            level.DropPlace = dropPlace;
            level.PointTiger = busPoints;
            level.PassangerLocationTrig = passengerPoints;
            level.pickPlaceTrigerPoints = pickPoints;
            level.DropPlaceTrigerPoints = dropPoints;
            return bus;
        });
        Add<PauseScript>("PauseScript").PausedPanel = Obj("PausePanel", active: false);
        // A second LevelSelections with empty arrays. It is the only one in first day, so
        // LevelSelections commands reach it there.
        var inGameMenu = Add<LevelSelections>("InGameMenu");
        inGameMenu.image = inGameMenu.LevelText = Array.Empty<GameObject>();
    }
}

// Stand-in for the ad manager and its admob types: it shows no ad. Each call writes one line naming
// the call and its arguments; a rewarded call then invokes its callback, as when the video is watched
// to the end.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace admob
{
    public enum AdSize { Banner, NativeSmall }
    public enum AdPosition { TOP_CENTER, BOTTOM_CENTER }
}

public class AdsManager
{
    public enum AdTypeToShow
    {
        ADMOB_INST, UNITY_VIDEO, APP_LOVIN_INST, VUNGLE_INST, START_APP_INST, HEYZAP_INST, ADCOLONY_INST, RANDOM,
        LAVEL_COMPLETE, STORE, BACK_MENU, MAIN_MENU, QUIT, LEVEL_SELECTION, GAME_PAUSED
    }

    public static readonly AdsManager Instance = new AdsManager();
    public static admob.AdSize Banner = admob.AdSize.Banner;
    public static admob.AdPosition BOTTOM_CENTER = admob.AdPosition.BOTTOM_CENTER;

    // The plain alert prefab: a Text on its first child's first child.
    public GameObject ErrorAlert = new GameObject("ErrorAlert");

    AdsManager()
    {
        var panel = new GameObject("Panel");
        panel.transform.parent = ErrorAlert.transform;
        var text = new GameObject("Text");
        text.transform.parent = panel.transform;
        text.AddComponent<Text>();
    }

    static void Log(string call, params object[] args) => Debug.Log($"AdsManager.{call}({string.Join(", ", args)})");

    public void ShowAd(AdTypeToShow type) => Log("ShowAd", type);
    public void ShowRelativeBannerAd(admob.AdSize size, admob.AdPosition position, int margin, string name) => Log("ShowRelativeBannerAd", size, position, margin, name);
    public void ShowNativeRelativeBannerAd(admob.AdSize size, admob.AdPosition position, int margin, string name) => Log("ShowNativeRelativeBannerAd", size, position, margin, name);
    public void HideAdmobBanner(string name) => Log("HideAdmobBanner", name);
    public void HideNativeBanner(string name) => Log("HideNativeBanner", name);
    public void LogEvent(string name) => Log("LogEvent", name);
    public void ShowUnityRewarded(Action callback) => Rewarded("ShowUnityRewarded", callback);
    public void ShowAppLovinRewarded(Action callback) => Rewarded("ShowAppLovinRewarded", callback);
    public void ShowVungleRewarded(Action callback) => Rewarded("ShowVungleRewarded", callback);

    static void Rewarded(string call, Action callback)
    {
        Log(call);
        callback();
    }
}

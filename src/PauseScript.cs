/*
 * Freezes gameplay by setting time scale to 0 and shows a panel with a full ad in place of the
 * banner. Resume brings back the banner, the time scale and the hidden panel.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {
    public bool Paused;
    public GameObject PausedPanel;
    // Use this for initialization
    void Start () {
        Paused = false;
		
	}
    public void pause()
    {
        // Only the switch into paused has an effect. A second call flips the flag back but leaves
        // the panel open and time frozen until Resume.
        Paused = !Paused;
        if (Paused)
        {
            AdsManager.Instance.HideNativeBanner("defaultBanner");
			AdsManager.Instance.ShowAd(AdsManager.AdTypeToShow.GAME_PAUSED);
            PausedPanel.SetActive(true);
            Time.timeScale = 0;
        }
    }
    public void Resume()
    {
        // Brings back the banner that pause hid, before unfreezing time.
        AdsManager.Instance.ShowNativeRelativeBannerAd(admob.AdSize.NativeSmall, admob.AdPosition.TOP_CENTER, 00, "defaultBanner");
        print(transform.name);
        Time.timeScale = 1;
        PausedPanel.SetActive(false);
        Paused = false;
    }
}

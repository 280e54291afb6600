/*
 * Routes UI button presses to the shared AdsManager.Instance singleton. OnClick takes a string key
 * from the button and makes one manager call for it: it shows or hides a banner, shows an ad of a
 * given AdTypeToShow, or logs an event. The rewarded-ad keys pass HandelCashSuccess to the manager
 * as a callback, which builds a reward popup from the manager's ErrorAlert prefab. Update quits
 * while Escape is held.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System.Collections.Generic;

public class AdsManagerDemo : MonoBehaviour {

	public GameObject ErrorPrefeb;
    private static Dictionary<string, int> ac;

    void Start()
    {
      
    }
   
    /// <summary>
    /// A key must match a case label exactly, including letter case. Any other string matches no
    /// case, and the method does nothing.
    /// </summary>
    public void OnClick(string AD)
    {
        switch (AD)
        {
            #region ADMOB
            case "ADMOBBANNER":
                // The banner is registered under the name "defaultBanner". The hide key below
                // passes the same name, so the two must stay in step.
                AdsManager.Instance.ShowRelativeBannerAd(AdsManager.Banner, AdsManager.BOTTOM_CENTER, 30, "defaultBanner");
                break;

            case "ADMOBBANNERHIDE":
                AdsManager.Instance.HideAdmobBanner("defaultBanner");
                break;

            case "ADMOBINTERSTITIAL":
                AdsManager.Instance.ShowAd(AdsManager.AdTypeToShow.ADMOB_INST);
                break;

            
            #endregion

            #region UNITY
            case "UNITYINTERSTITIAL":
                AdsManager.Instance.ShowAd(AdsManager.AdTypeToShow.UNITY_VIDEO);
                break;

            case "UNITYREWARDED":
                // The method group is passed here, not called. HandelCashSuccess runs later, and
                // only if the manager invokes it.
                AdsManager.Instance.ShowUnityRewarded(HandelCashSuccess);
                break;
            #endregion

            #region APPLOVIN

            case "APPLOVININTERSTITIAL":
                AdsManager.Instance.ShowAd(AdsManager.AdTypeToShow.APP_LOVIN_INST);
                break;

            case "APPLOVINREWARDED":
                AdsManager.Instance.ShowAppLovinRewarded(HandelCashSuccess);
                break;
            #endregion

            #region VUNGLE

            case "VUNGLEINTERSTITIAL":
                AdsManager.Instance.ShowAd(AdsManager.AdTypeToShow.VUNGLE_INST);
                break;

            case "VUNGLEREWARDED":
                AdsManager.Instance.ShowVungleRewarded(HandelCashSuccess);
                break;
            #endregion

            #region START APP

            case "STARTAPP":
                AdsManager.Instance.ShowAd(AdsManager.AdTypeToShow.START_APP_INST);
                break;
            #endregion

            #region HEYZAP
            case "HEYZAPINTERSTITIAL":
                AdsManager.Instance.ShowAd(AdsManager.AdTypeToShow.HEYZAP_INST);
                break;

            #endregion

            #region ADCOLONY
            case "ADCOLONY":
                AdsManager.Instance.ShowAd(AdsManager.AdTypeToShow.ADCOLONY_INST);
                break;
            #endregion

            #region FIREBASE

            case "FIREBASE":
                // This key only records an event through the manager and shows no ad.
                AdsManager.Instance.LogEvent("AD TEST");
                break;
            #endregion
            #region RANDOM
            case "RANDOM":
                // For RANDOM, the manager chooses which ad to show.
                AdsManager.Instance.ShowAd(AdsManager.AdTypeToShow.RANDOM);
                break;
                #endregion
        }
    }
    void HandelCashSuccess()
    {
        // The text is found by path: the first child of the first child. That child must carry a
        // Text component, otherwise GetComponent returns null and the assignment throws.
        GameObject TempPopup = Instantiate(AdsManager.Instance.ErrorAlert) as GameObject;                                      //show cash 
        TempPopup.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Congratulations!\nYou earned Cash";
    }

	void Update () {
		// GetKey is true on every frame the key is held. On Android the back button arrives as
		// Escape.
		if (Input.GetKey (KeyCode.Escape)) {
			Application.Quit ();
		}
	}
}

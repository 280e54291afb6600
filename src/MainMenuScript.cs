/*
 * Handles the main menu buttons, most of which first show an ad of a given type through
 * AdsManager. New game goes to bus selection, and Rate and More open store pages. Share opens an
 * Android share sheet through the Java bridge, and Exit quits.
 */
using UnityEngine; 
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class MainMenuScript : MonoBehaviour {
	// Use this for initialization
	void Start()
	{
        AdsManager.Instance.ShowNativeRelativeBannerAd(admob.AdSize.NativeSmall, admob.AdPosition.TOP_CENTER, 00, "defaultBanner");	
		
	}
    public void NewGameBtn()
    {
        // The banner is hidden after the load call. The scene change takes effect later, so both
        // calls still run from this object.
        AdsManager.Instance.ShowAd(AdsManager.AdTypeToShow.STORE);
        SceneManager.LoadScene("Bus Selection");
        AdsManager.Instance.HideNativeBanner("defaultBanner");
    }
    // Rate
    public void Rate()
    {
        AdsManager.Instance.ShowAd(AdsManager.AdTypeToShow.BACK_MENU);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.drarofen.offroad.tourist.bus.driver.uphill.coach.sim");
    }
    //More
    public void MoreBtn()
    {
       
        AdsManager.Instance.ShowAd(AdsManager.AdTypeToShow.MAIN_MENU);
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }
    //share

    public void ShareBtn()
    {

        // The Java class supplies the static constant names, and the object is the intent that
        // gets filled in.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        // Builds an ACTION_SEND intent of type text/plain, with a subject and a text body holding
        // a market link to the app.
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Offroad Tour Bus Driver: Uphill Coach Simulator 3D");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "market://details?id=com.drarofen.offroad.tourist.bus.driver.uphill.coach.sim");
        // The intent starts from Unity's current Android activity, so these calls only work on an
        // Android device.
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);

    }
    //exit
    public void Exit()
    {
        // Quit is ignored in the Editor.
        AdsManager.Instance.ShowAd(AdsManager.AdTypeToShow.QUIT);
        Application.Quit();
    }
}

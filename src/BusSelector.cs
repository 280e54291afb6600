/*
 * Lets the player browse a set of bus objects, one visible at a time, and pick an unlocked one.
 * busselected is the shared index: Next, Previous and Reward change it, and ActivateBus reads it
 * to show that bus and set the lock buttons. A bus counts as unlocked when PlayerPrefs holds any
 * key "bus" plus its index, and a rewarded video writes that key. Select saves the index under
 * "Bus" for the gameplay scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class BusSelector : MonoBehaviour {
    public GameObject[] buses;
    public int busselected;
    public GameObject WatchVideoBtn;
    public GameObject LockImage;
    public GameObject SelectBtn;
    // Use this for initialization
    void Start () {
        AdsManager.Instance.ShowNativeRelativeBannerAd(admob.AdSize.NativeSmall, admob.AdPosition.TOP_CENTER, 00, "defaultBanner");
        // HasKey ignores the stored value, so writing 0 here still marks bus 0 as unlocked.
        PlayerPrefs.SetInt("bus"+0, 0);
        busselected = 0;
        ActivateBus();
    }
    public void Next ()
    {
        // The index wraps around. With 3 buses, index 2 plus one gives 3, which resets to 0.
        busselected++;
        if (busselected >= buses.Length)
        {
            busselected = 0;
        }
        ActivateBus();
    }
    public void Previous ()
    {
        // Going back from 0 gives -1, which wraps to the last index, buses.Length - 1.
        busselected--;
        if (busselected < 0)
        {
            busselected = buses.Length-1;
        }
        ActivateBus();
    }
    void ActivateBus()
    {
        for (int i = 0; i < buses.Length; i++)
        {
            buses[i].SetActive(false);
            buses[busselected].SetActive(true);
        }
        // A locked bus shows the video button and lock image in place of the select button.
        if (!PlayerPrefs.HasKey("bus" + busselected))
        {
            SelectBtn.SetActive(false);
            WatchVideoBtn.SetActive(true);
            LockImage.SetActive(true);
        }
        else
        {
            SelectBtn.SetActive(true);
            WatchVideoBtn.SetActive(false);
            LockImage.SetActive(false);
        }
    }
    
       public void Select ()
       {
        PlayerPrefs.SetInt("Bus", busselected);
			SceneManager.LoadScene ("LevelSelection");
			AdsManager.Instance.HideNativeBanner ("defaultBanner");
       }
		
    public void Back()
    {
        SceneManager.LoadScene("MainMenu");
    }
    public void unlock ()
    {
        // Reward runs as the manager's callback. It unlocks whichever bus is selected at that
        // moment.
        AdsManager.Instance.ShowUnityRewarded(Reward);
    }
    void Reward()
    {
        PlayerPrefs.SetInt("bus" + busselected, 1);
        ActivateBus();
    }
    public void BackToBus()
    {
        SceneManager.LoadScene("Bus Selection");
        AdsManager.Instance.ShowNativeRelativeBannerAd(admob.AdSize.NativeSmall, admob.AdPosition.TOP_CENTER, 00, "defaultBanner");
    }
}

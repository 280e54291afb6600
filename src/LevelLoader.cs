/*
 * Fills a loading bar and a percentage label over time, then moves to the main menu after a fixed
 * delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelLoader : MonoBehaviour
{
    public Transform LoadingBar;
    public Transform TextInicator;
    public Transform TextLoading;
    [SerializeField] private float speed;
    [SerializeField] private float CurrentAmount ;

    void Start()
    {
        AdsManager.Instance.ShowNativeRelativeBannerAd(admob.AdSize.NativeSmall, admob.AdPosition.TOP_CENTER, 00, "defaultBanner");
        // Next runs after 11 seconds, however far the bar has filled.
        Invoke("Next", 11);

    }
    void Update()
    {
        if (CurrentAmount < 100)
        {
            // speed is in percent per second. At speed 10 the bar reaches 100 after about 10
            // seconds.
            CurrentAmount += speed * Time.deltaTime;
            TextInicator.GetComponent<Text>().text = ((int)CurrentAmount).ToString() + "%";
            TextLoading.gameObject.SetActive(true);
        }
        else {
            TextLoading.gameObject.SetActive(false);
        }

        // Maps the 0–100 amount to the 0–1 fill range, so an amount of 45 gives a fill of 0.45.
        LoadingBar.GetComponent<Image>().fillAmount = CurrentAmount / 100;
    }
    public void Next()
    {
        //after loading bar stuff.
		Application.LoadLevel("MainMenu");
		AdsManager.Instance.HideNativeBanner("defaultBanner");
		AdsManager.Instance.ShowAd(AdsManager.AdTypeToShow.LAVEL_COMPLETE);
    }
}

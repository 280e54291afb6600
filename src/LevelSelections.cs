/*
 * Shows the level grid and marks each level open or locked from its "Level"+index flag. It starts
 * the gameplay scene for an open level. The same component also holds in-game Restart, Resume,
 * Home and NextLevel handlers, which work on time scale and the "Level" key.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelections : MonoBehaviour {
    public GameObject[] image;
    public GameObject[] LevelText;
    public int CurrentLevel;
    public int level ;
    // Use this for initialization
    void Start () {
        AdsManager.Instance.ShowNativeRelativeBannerAd(admob.AdSize.NativeSmall, admob.AdPosition.TOP_CENTER, 00, "defaultBanner");
        // Level 0 is unlocked every time this scene starts, whatever was saved.
        PlayerPrefs.SetInt("Level" + 0, 1);
        // NextLevel advances from the level being played.
        level = PlayerPrefs.GetInt("Level");
        // image is indexed in step with LevelText, so it needs at least as many entries.
        for (int i = 0; i < LevelText.Length; i++)
        {
            // GetInt returns 0 for a missing key, so a level with no flag shows as locked.
            if (PlayerPrefs.GetInt("Level" + i) == 1)
            {
                image[i].SetActive(false);
                LevelText[i].SetActive(true);
            }
            else
            {
                image[i].SetActive(true);
                LevelText[i].SetActive(false);
                
                
            }
        }
    }
	public void OnlevelClick(int level)
	{
        AdsManager.Instance.ShowAd(AdsManager.AdTypeToShow.LEVEL_SELECTION);
        // The ad call runs even for a locked level. Only an unlocked level stores the choice in
        // "Level" and loads the scene.
        if (PlayerPrefs.GetInt("Level" + level) == 1)
		{
			PlayerPrefs.SetInt("Level", level);
			SceneManager.LoadScene("first day");
			AdsManager.Instance.HideNativeBanner("defaultBanner");
			}
	}
    public void Restart ()
    {
        // Time scale is reset first, because PauseScript sets it to 0.
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
        AdsManager.Instance.ShowAd(AdsManager.AdTypeToShow.BACK_MENU);
    }
    public void Resume()
    {
        Time.timeScale = 1;
    }
    public void Home()
    {
        SceneManager.LoadScene("MainMenu");
    }
   
    public void NextLevel()
    {
        AdsManager.Instance.ShowAd(AdsManager.AdTypeToShow.LEVEL_SELECTION);
        PlayerPrefs.SetInt("Level", level + 1);
        SceneManager.LoadScene("LevelSelection");
        AdsManager.Instance.HideNativeBanner("defaultBanner");
    }

    
}

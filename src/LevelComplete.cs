/*
 * Runs one pick-up-and-drop level from the player's bus, which carries this component. Start reads
 * the level index from PlayerPrefs "Level". It uses that index to place the bus, the passenger,
 * and the pick-up and drop-off markers from parallel arrays, so every array needs an entry at that
 * index. Trigger tags then move the level along. The bus stop freezes the bus while passengers
 * walk, GetBus swaps the pick-up for the drop-off and frees the bus, and LevelComplete unlocks the
 * next level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelComplete : MonoBehaviour {
    public GameObject passanger;
    public Animator Anim0;
    public Animator Anim1;
    public Animator Anim2;
    public Animator Anim3;
    public GameObject LevelCompletePanel;
    public GameObject[] PointTiger;
    public int level;
    public int CurrentLevel;
    public GameObject[] PassangerLocationTrig;
    public GameObject DirctionalArrow;
    public GameObject GameOverPanel;
    public GameObject PickPlace;
    public GameObject[] pickPlaceTrigerPoints;
    public GameObject DropPlace;
    public GameObject[] DropPlaceTrigerPoints;
    public GameObject WaitingPanel;

    // Use this for initialization
    void Start()
    {
        AdsManager.Instance.ShowNativeRelativeBannerAd(admob.AdSize.NativeSmall, admob.AdPosition.TOP_CENTER, 00, "defaultBanner");
        print(transform.name);
        level = PlayerPrefs.GetInt("Level");
        print(level);
        passanger.transform.position  = PassangerLocationTrig[level].transform.position;
        passanger.transform.rotation = PassangerLocationTrig[level].transform.rotation;
        transform.position = PointTiger[level].transform.position;
        transform.rotation = PointTiger[level].transform.rotation;
        // The drop-off and the arrow stay hidden until the passenger boards through the GetBus
        // trigger.
        DropPlace.SetActive(false);
        DirctionalArrow.SetActive(false);
        PickPlace.transform.position = pickPlaceTrigerPoints[level].transform.position;
        PickPlace.transform.rotation = pickPlaceTrigerPoints[level].transform.rotation;
        DropPlace.transform.position = DropPlaceTrigerPoints[level].transform.position;
        DropPlace.transform.rotation = DropPlaceTrigerPoints[level].transform.rotation;
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter(Collider other)
    {
        // Tags are tested in order, so only one branch runs per contact.
        if (other.gameObject.CompareTag("LevelComplete"))
        {
            AdsManager.Instance.ShowAd(AdsManager.AdTypeToShow.LAVEL_COMPLETE);
            passanger.SetActive(true);
            DropPlace.SetActive(false);
            // Sets the unlock flag that LevelSelections reads. For example, finishing level 2
            // writes "Level3" = 1. The current-level key "Level" is left unchanged.
            PlayerPrefs.SetInt("Level" + (level + 1), 1);
            // The passenger reappears at the bus's position, as if stepping off.
            passanger.transform.position = transform.position;
            LevelCompletePanel.SetActive(true);
            DisableControl();
            AdsManager.Instance.HideNativeBanner("defaultBanner");

        }
        else if(other.gameObject.CompareTag("BusStop"))
        {
            Debug.Log("Stop");
            WaitingPanel.SetActive(true);
            DisableControl();
            // All four animators must be assigned, because each one receives the Walk flag.
            Anim0.SetBool("Walk",true);
            Anim1.SetBool("Walk", true);
            Anim2.SetBool("Walk", true);
            Anim3.SetBool("Walk", true);
        }
        
        else if (other.gameObject.CompareTag("GetBus"))
        {
            // Undoes the bus stop branch: the waiting panel closes and ReEnable frees the bus.
            DropPlace.SetActive(true);
            WaitingPanel.SetActive(false);
            PickPlace.SetActive(false);
            DirctionalArrow.SetActive(true);
            passanger.SetActive(false);
            ReEnable();
        }
        else if (other.gameObject.CompareTag("GameOver"))
        {
            GameOverPanel.SetActive(true);
            AdsManager.Instance.HideNativeBanner("defaultBanner");
            DisableControl();
        }
    }
    void DisableControl()
    {
        // Disabling the controller stops driving input, and a kinematic Rigidbody is no longer
        // moved by physics, so the bus halts in place.
        GetComponent<RCC_CarControllerV3>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
    }
    void ReEnable()
    {
        GetComponent<RCC_CarControllerV3>().enabled = true;
        GetComponent<Rigidbody>().isKinematic = false;
    }
    public void NextLevel()
    {
        AdsManager.Instance.ShowAd(AdsManager.AdTypeToShow.LEVEL_SELECTION);
        // Advances the saved current level by one and reloads the gameplay scene. That scene's
        // Start then reads the new index.
        PlayerPrefs.SetInt("Level", level + 1);
        SceneManager.LoadScene("first day");    
    }
}

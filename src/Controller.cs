/*
 * Activates the bus whose index was saved under "Bus" (0 if none) and makes this object's
 * RCC_Camera follow it, after resetting time scale to 1.
 */
using UnityEngine;

public class Controller : MonoBehaviour {
    public GameObject[] Buses;
    RCC_Camera MainCamera;
    int CurrentBus;
	// Use this for initialization
	void Start () {
        Time.timeScale = 1;
        CurrentBus = PlayerPrefs.GetInt("Bus");
        MainCamera = GetComponent<RCC_Camera>();
        Buses[CurrentBus].SetActive(true);
        MainCamera.playerCar = Buses[CurrentBus].transform;

    }
	
}

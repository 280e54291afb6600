using UnityEngine;

public class Roation : MonoBehaviour {
    public float Speed = 0.2f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Speed is degrees per frame about Y, so the spin rate follows frame rate.
        transform.Rotate(0, Speed, 0);

    }
}

using UnityEngine;

public class WayPoints : MonoBehaviour {
    public levels[] MyLevels;
    int i = 0;
    int currentLevels;
	// Use this for initialization
	void Start () {
        // Same "Level" index as LevelComplete; MyLevels needs an entry for every level.
        currentLevels = PlayerPrefs.GetInt("Level");
        if(MyLevels[currentLevels].wayPoints.Length > 0)
        {
            transform.LookAt(MyLevels[currentLevels].wayPoints[i]);
        }

        GetComponent<LevelComplete>();
    }
	
	// Update is called once per frame
	void Update () {
        // Moves to the next waypoint within 8 units and stops at the last one, so i stays in
        // range. Each level needs at least one waypoint, as Update reads wayPoints[i].
        if(i < MyLevels[currentLevels].wayPoints.Length - 1 && Vector3.Distance(transform.position,MyLevels[currentLevels].wayPoints[i].position)<8)
        {
            i++;
            
        }
        print("current level is" + currentLevels + "index is" + i);
        transform.LookAt(MyLevels[currentLevels].wayPoints[i]);
    }
}

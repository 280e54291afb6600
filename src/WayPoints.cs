using UnityEngine;

public class WayPoints : MonoBehaviour {
    public levels[] MyLevels;
    int currentWayPoint = 0;
    int currentLevel;
	// Use this for initialization
	void Start () {
        // Same "Level" index as LevelComplete; MyLevels needs an entry for every level.
        currentLevel = PlayerPrefs.GetInt("Level");
        if(MyLevels[currentLevel].wayPoints.Length > 0)
        {
            transform.LookAt(MyLevels[currentLevel].wayPoints[currentWayPoint]);
        }

        GetComponent<LevelComplete>();
    }
	
	// Update is called once per frame
	void Update () {
        // Moves to the next waypoint within 8 units and stops at the last one, so currentWayPoint
        // stays in range. Each level needs at least one waypoint, as Update reads
        // wayPoints[currentWayPoint].
        if(currentWayPoint < MyLevels[currentLevel].wayPoints.Length - 1 && Vector3.Distance(transform.position,MyLevels[currentLevel].wayPoints[currentWayPoint].position)<8)
        {
            currentWayPoint++;
            
        }
        print("current level is" + currentLevel + "index is" + currentWayPoint);
        transform.LookAt(MyLevels[currentLevel].wayPoints[currentWayPoint]);
    }
}

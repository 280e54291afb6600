using UnityEngine;

// One level's waypoints, in the order the direction arrow follows them.
[System.Serializable]
public class levels {
    public Transform[] wayPoints;
}

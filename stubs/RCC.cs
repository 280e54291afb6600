// Stand-in for the car-physics asset (RCC): just the members src/ uses; no physics here.
using UnityEngine;

public class RCC_Camera : MonoBehaviour { public Transform playerCar; }
public class RCC_CarControllerV3 : MonoBehaviour { }

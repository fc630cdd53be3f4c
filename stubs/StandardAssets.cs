/*
 * Stand-in for Unity's Standard Assets camera scripts, which Game_Manager turns on and off. They
 * are empty: the camera's motion is the renderer's.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour { }
public class SmoothLookAt : MonoBehaviour { }

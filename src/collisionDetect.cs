/*
 * What the player last hit, as the collision code reports it to Game_Manager.
 */
using UnityEngine;

public class collisionDetect : MonoBehaviour
{
    public static bool isWaterDetected;
    public static bool environment_collision;
}

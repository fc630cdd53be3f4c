/*
 * Whether the mission's time ran out, as the mission code reports it to Game_Manager.
 */
using UnityEngine;

public class plane_activator : MonoBehaviour
{
    public static bool is_missionTimeOver;
}

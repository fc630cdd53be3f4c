/*
 * The player's helicopter as Game_Manager sees it: the landing flag that the flight code sets.
 */
using UnityEngine;

public class HeliController : MonoBehaviour
{
    public static bool islanded_Success;

    void fuel_end_force()
    {
        Game_Manager.isFailed = true;
    }
}

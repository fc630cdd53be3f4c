/*
 * Has an empty Start and does nothing at runtime.
 */
using UnityEngine;

public class StartPlayAd : MonoBehaviour
{
    void Start()
    {
    }
}

/*
 * Each time this object is enabled, requests an interstitial ad through the Android bridge.
 */
using UnityEngine;

public class AdTips : MonoBehaviour
{
    private void OnEnable()
    {
        ExternalAndroidController.Inter.ObAd();
    }
}

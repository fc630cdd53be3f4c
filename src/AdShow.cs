/*
 * The ad methods have empty bodies; only the scene methods act, with Splash loading build index 0
 * and the private ShowNextLevel loading the next index through the legacy Application API.
 */
using UnityEngine;

public class AdShow : MonoBehaviour
{
    void Start()
    {
    }

    public void ShowAppLovin()
    {
    }

    public void ShowInterstitial()
    {
    }

    private void ShowNextLevel()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void ShowBanner()
    {
    }

    public void HideBanner()
    {
    }

    public void Splash()
    {
        Application.LoadLevel(0);
    }

    public void LoadInterstitial()
    {
    }

    public void ShowUnity()
    {
    }

    public void ShowStartapp()
    {
    }

    public void ShowHeyzapp()
    {
    }
}

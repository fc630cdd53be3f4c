/*
 * Starts a scene load behind the loading bar: enableSlider keeps the build index in levelIndex and
 * shows the bar, whose SplashManager then loads that index.
 */
using UnityEngine;

public class sliderMgr : MonoBehaviour
{
    public static int levelIndex;
    public GameObject loadingBar;

    public void enableSlider(int index)
    {
        levelIndex = index;
        loadingBar.SetActive(true);
    }
}

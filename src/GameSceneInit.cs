/*
 * Runs the loading screen: after OpenTime seconds it starts loading build index 1 asynchronously
 * and, if enabled, initialises the Android bridge and the timed ads. Update fills the slider from
 * load progress and keeps it creeping forward at half a unit per second while progress stalls.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameSceneInit : MonoBehaviour
{
    AsyncOperation async;
    [SerializeField]
    Slider slider;
    float sliderValue = 0;
    [SerializeField]
    float OpenTime;
    [SerializeField]
    bool IsOnInitAndroid = false;
    [SerializeField]
    bool IsOnStartTimeAd;

    public static string loadSceneName = "Menu";
    void Start()
    {
        StartCoroutine(StartCont());
    }

    IEnumerator StartCont()
    {
        Time.timeScale = 1;
        if (slider != null) { slider.value = 0; }
        yield return new WaitForSeconds(OpenTime);
        async = SceneManager.LoadSceneAsync(1);
        if (IsOnInitAndroid)
        {
            ExternalAndroidController.Inter.Init();
            // Timed ads start only after the bridge, since GameTimeController derives the game
            // type from switches read in its Init.
            if (IsOnStartTimeAd) { GameTimeController.Inter.Init(); }
        }
    }


    void Update()
    {
        if (async != null) { sliderValue = async.progress; }
        if (slider != null)
        {
            if (sliderValue > slider.value) { slider.value = sliderValue; }
            else { slider.value += 0.5f * Time.deltaTime; }
        }
    }
    public static void LoadScene(string sceneName)
    {
        loadSceneName = sceneName;
        SceneManager.LoadScene(sceneName);
    }
}

/*
 * Shows scene-loading progress on a Slider on the same object, which outlives the scene change
 * through DontDestroyOnLoad. LoadNextLevel waits 2 s, starts loading the scene at
 * sliderMgr.levelIndex asynchronously and copies its progress into the slider each frame; Update
 * and the coroutine both destroy the object once loading ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashManager : MonoBehaviour {

	Slider loadingSlider;
	AsyncOperation loading;
	public bool splash_scene;
	public int delay_time = 7;
	// Use this for initialization
	void Start()
    {
		
		loadingSlider = gameObject.GetComponent<Slider> ();

        DontDestroyOnLoad(this.gameObject);
		if (splash_scene == false) {
			
			StartCoroutine (LoadNextLevel ());


			if (Game_Manager.isLevel_Continue) {
				if (SceneManager.GetActiveScene ().name == "Menu") {
					
					Invoke ("show_int", 1f);
					Invoke ("set_false", .9f);
				}
			}
		
		} else {
			StartCoroutine (LoadNextLevel ());
		}


	}
	void set_false()
	{
		Game_Manager.isLevel_Continue = false;
	}

	// Update is called once per frame
	void Update () {
		
		if(loading != null && loading.isDone) 
			{
			DestroyImmediate(gameObject);
			}

	}
	void show_int()
    {
        if (PlayerPrefs.GetString("AdStatus") == "true")
        {
        }
    }

	IEnumerator LoadNextLevel ()
	{
		yield return new WaitForSeconds (2f);
		loading = SceneManager.LoadSceneAsync (sliderMgr.levelIndex);
		Time.timeScale = 1;
	   float i=0;
        while (true)
        {
            loadingSlider.value = loading.progress;
            yield return null;
            if (loadingSlider.value >= 1)
                break;
            // After more than 5 s of accumulated frame time without the slider reaching 1, it
            // falls back to a synchronous LoadScene of the same index.
            if (i>5)
            {
                SceneManager.LoadScene(sliderMgr.levelIndex);
                Debug.Log("====使用备用加载方案");
                break;
            }
            i += Time.deltaTime;
        }
		DestroyImmediate (this.gameObject);
	}
}

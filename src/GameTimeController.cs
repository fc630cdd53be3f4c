/*
 * Keeps a static play-time counter and, for GUANGGAOBAO or HEIBAO, requests an interstitial
 * roughly every 15 seconds. Init must come after the bridge's Init, because the game type is
 * derived from switches read there. The singleton survives scene loads, so both the counter and
 * the ad timer keep running through them.
 */
using UnityEngine;
using System.Collections;

public class GameTimeController : MonoBehaviour
{
    static GameTimeController inter = null;
    static double time = 0;

    public static GameTimeController Inter
    {
        get
        {
            if (inter == null)
            {
                GameObject obj = new GameObject();
                obj.name = "GameTimeController";
                obj.AddComponent<GameTimeController>();
                DontDestroyOnLoad(obj);
                inter = obj.GetComponent<GameTimeController>();
            }
            return inter;
        }
    }
    public static double _Time { get { return time; } }

    public void Init()
    {
        time = 0.0;
        if (ExternalAndroidController.Inter.G_gameType == ExternalAndroidController.GameType.GUANGGAOBAO || ExternalAndroidController.Inter.G_gameType == ExternalAndroidController.GameType.HEIBAO)
        {
            StartCoroutine(EveryAdTime15s());
            Debug.Log("Unity===计时广告开启");
        }

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.L))
        {
            Debug.Log("运行时间：" + time);
        }
        time += Time.deltaTime;
    }

    public IEnumerator EveryAdTime15s()
    {
        for (float i = 0f; ;)
        {
            yield return null;
            // 15 seconds of summed frame time: at 60 fps about 900 frames pass between ObAd calls.
            if (i >= 15)
            { i = 0;ExternalAndroidController.Inter.ObAd(); }
            i += Time.deltaTime;
        }
    }

  
}

/*
 * On start, plays an interstitial only the first time the active scene is visited in this session,
 * using the controller's per-scene flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FirstOpenGameUI : MonoBehaviour
{//组件添加到场景
    [SerializeField]
    ExternalAndroidController.GameType gameType = ExternalAndroidController.GameType.SHENHEBAO;
    public void Start()
    {
        if (ExternalAndroidController.Inter.GetOnFirstOpenScene(SceneManager.GetActiveScene().buildIndex))
        {
            ExternalAndroidController.Inter.ObAd();
            Debug.Log("Unity====" + SceneManager.GetActiveScene().name + "：场景下 播放广告");
        }
    }
}

/*
 * Bridges Unity to the current Android activity through static JNI calls and holds the remote ad
 * switches. Init must run first: it fetches the activity, reads AdSwitch and HbSwitch from Java,
 * marks every build scene as unvisited, and starts coroutines that track the first run and show or
 * hide push ads as the Level scene is entered or left. Other scripts reach the single lazily
 * created instance through Inter and call ObAd or the per-scene check. Every call into Java goes
 * through s_jo, which AndroidSingle sets.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;



public class ExternalAndroidController : MonoBehaviour
{
    #region java方法

    private static ExternalAndroidController inter = null;

    private string CompanyName;
    private string ProductName;

    
    [HideInInspector]
    public static AndroidJavaObject s_jo;


    #endregion

    #region 变量
    public static ExternalAndroidController Inter
    {
        get
        {
            // Created on first access and kept across scene loads, so every caller shares one
            // instance.
            if (inter == null)
            {
                GameObject obj = new GameObject();
                obj.name = "ExternalAndroidController";
                obj.AddComponent<ExternalAndroidController>();
                DontDestroyOnLoad(obj);
                inter = obj.GetComponent<ExternalAndroidController>();
            }
            return inter;
        }
    }
    public enum GameType : int
    {
        Default = 0,
        SHENHEBAO = 1,
        GUANGGAOBAO = 2,
        HEIBAO = 3
    };
     GameType gameType;
    /// <summary>
    /// Derived on every read from the two switches: 0/0 gives SHENHEBAO, 1/0 GUANGGAOBAO, 1/1
    /// HEIBAO; any other pair, such as 0/1, keeps the last derived value, which starts as Default.
    /// </summary>
    public GameType G_gameType { get { if (GetAdSwitch == 0 && GetHbSwitch == 0) { gameType = GameType.SHENHEBAO; }
            if (GetAdSwitch == 1 && GetHbSwitch == 0) { gameType = GameType.GUANGGAOBAO; }
            if (GetAdSwitch == 1 && GetHbSwitch == 1) { gameType = GameType.HEIBAO; }
            return gameType; } }
    #endregion

    #region 概率
    bool obAdOdds0 = false;
    [SerializeField]
    int odds0 = 2;
    [HideInInspector]
    public bool ObOdds0 { get {
            obAdOdds0 = false;
            // Integer Random.Range excludes the upper bound, so tmp is 1 to 10 and the chance is
            // odds0 in ten; with odds0 = 2 only rolls 1 and 2 return true, a 20% chance. Every
            // read rolls again.
            int tmp = UnityEngine.Random.Range(1, 11);
            if (tmp <= odds0) { obAdOdds0 = true; }
            return obAdOdds0; } }
    bool obAdOdds1 = false;
    [SerializeField]
    int odds1 = 1;
    [HideInInspector]
    public bool ObOdds1
    {
        get
        {
            obAdOdds1 = false;
            // Same roll as ObOdds0; with odds1 = 1 the chance is 10%, unless the inspector sets
            // another value.
            int tmp = UnityEngine.Random.Range(1, 11);
            if (tmp <= odds1) { obAdOdds1 = true; }
            return obAdOdds1;
        }
    }
    bool obAdOdds2 = false;
    [SerializeField]
    int odds2 = 2;
    [HideInInspector]
    public bool ObOdds2
    {
        get
        {
            obAdOdds2 = false;
            int tmp = UnityEngine.Random.Range(1, 11);
            if (tmp <= odds2) { obAdOdds2 = true; }
            return obAdOdds2;
        }
    }
    bool obAdOdds3 = false;
    [SerializeField]
    int odds3 = 3;
    [HideInInspector]
    public bool ObOdds3
    {
        get
        {
            obAdOdds3 = false;
            int tmp = UnityEngine.Random.Range(1, 11);
            if (tmp <= odds3) { obAdOdds3 = true; }
            return obAdOdds3;
        }
    }
   #endregion

    #region 游戏控制变量
    int AdSwitch;
    int HbSwitch;
    /// <summary>
    /// 设置广告开关
    /// </summary>
    public int SetAdSwitch { set { AdSwitch = value; } }
    public int GetAdSwitch { get { return AdSwitch; } }
    /// <summary>
    /// 设置黑包开关
    /// </summary>
    public int SetHbSwitch { set { HbSwitch = value; } }
    public int GetHbSwitch { get { return HbSwitch; } }
    #endregion

    public void Init()
    {
        AndroidSingle();

        //广告内容组   0 广告   1黑包
        if (s_jo == null) { return; }
        // Both switches come from static Java methods called with an empty string; if s_jo is null
        // Init returns before here, so the switches stay 0 and no coroutine starts.
        SetAdSwitch = s_jo.CallStatic<int>("AdSwitch", string.Empty);
        Debug.Log("=========AdSwitch:广告内容开关" + AdSwitch);
        SetHbSwitch = s_jo.CallStatic<int>("HbSwitch", string.Empty);
        Debug.Log("=========HbSwitch:广告内容开关" + HbSwitch);



        Debug.Log("Unity====开关值_ AD：" + GetAdSwitch + "；HB：" + GetHbSwitch);
        // One flag per scene in the build settings, all true, indexed by build index for
        // GetOnFirstOpenScene.
        for (int i = 0; i < SceneManager.sceneCountInBuildSettings; i++)
        {
            OnFirstOpenScenes.Add(true);
        }
        StartCoroutine(TestFirstOpen());
        // Push ads are toggled only when the type is not SHENHEBAO, that is, unless both switches
        // are 0.
        if (G_gameType != GameType.SHENHEBAO)
        {
            StartCoroutine(NTController());
        }
        PlayerPrefs.SetString("IsWatchRewardVideoAd", "true");
    }
    public bool FirstOpenGame = false;
    const string SceneName = "Level";
    public List<bool> OnFirstOpenScenes = new List<bool>();
    /// <summary>
    /// FirstOpenGame stays true from Init until one second after the Level scene first becomes
    /// active, polling once per frame; if Level never loads it stays true.
    /// </summary>
    IEnumerator TestFirstOpen()
    {
        FirstOpenGame = true;
        for (float i = 0; ; )
        {
            yield return 0;
            if (SceneManager.GetActiveScene().name == SceneName) { break; }
            i += Time.deltaTime;
        }
        yield return new WaitForSeconds(1);
        FirstOpenGame = false;
        Debug.Log(SceneManager.GetActiveScene().name + "===第一次运行完毕===");
    }


    /// <summary>
    /// Polls every 0.2 s and acts only on transitions: isOn means the push ad was hidden, so
    /// leaving Level calls CLNT once and returning calls OBNT once. Starting outside Level hides it
    /// at once; starting inside Level shows nothing until after a first exit.
    /// </summary>
    IEnumerator NTController()
    {
        bool isOn = false;
        for (float i = 0; ;)
        {
            if (SceneManager.GetActiveScene().name == SceneName)
            {
                if (isOn)
                { OBNT(); }
                isOn = false;
            }
            else
            {
                if (!isOn)
                { CLNT(); }
                isOn = true;
            }
            yield return new WaitForSeconds(0.2f);
            i += Time.deltaTime;
        }
    }

    #region 游戏控制函数
    /// <summary>
    /// 游戏内容开关 广告
    /// </summary>
    public void ObAd()
    {
        if (s_jo == null) { return; }
        // Plays ad kind "0" when AdSwitch is 1 or the type is SHENHEBAO; with AdSwitch 0 and
        // HbSwitch 1 the type stays Default, so the request is refused and logged.
        if (GetAdSwitch == 1|| G_gameType == GameType.SHENHEBAO)
        {
            Debug.Log("=========广告内容开启");
            s_jo.CallStatic("PlayAd", "0");
        }
        else { Debug.Log("Unity============请求广告失败； 广告开关值：" + GetAdSwitch); }
    }
    /// <summary>
    /// 实例化其它广告
    /// </summary>
    public void ObAd(string n)
    {
        if (s_jo == null) { return; }
        Debug.Log("=========启用其它广告" + n);
        // Unlike the overload without arguments, this ignores both switches and passes n straight
        // to PlayAd; RewardVideoManager uses "1".
        s_jo.CallStatic("PlayAd", n);
    }
    /// <summary>
    /// /自定义java函数
    /// </summary>
    /// <param name="n"></param>
    /// <param name="temp"></param>
    public void UserDefined(string n, string temp = "0")
    {
        if (s_jo == null) { return; }
        Debug.Log("=========启用自定义Java函数 方法名  " + n + "参数:" + temp);
        s_jo.CallStatic(n, temp);
    }
    /// <summary>
    /// Returns default(T) when there is no Java object, for example 0 for int or null for string.
    /// </summary>
    public T UserDefined<T>(string n, string temp = "0")
    {
        Debug.Log("=========启用自定义Java函数 方法名  " + n + "参数:" + temp);
        if (s_jo == null) { return default(T); }
        return s_jo.CallStatic<T>(n, temp);
    }
    /// <summary>
    /// /联网支付
    /// </summary>
    /// <param name="i"></param>
    public  void OBLB(string i)
    {
        s_jo.CallStatic("offical_pay", i);
    }
    /// <summary>
    /// 准备好
    /// </summary>
    /// <param name="i"></param>
    public  void OBQR(string i)
    {
        s_jo.CallStatic("readly_pay", i);
    }
    /// <summary>
    /// 打开市场 内推产品
    /// </summary>
    public void OBNT()
    {
        Debug.Log("Unity展示内推");
        s_jo.CallStatic("showPushAd");
    }
    /// <summary>
    /// 关闭市场 内推产品
    /// </summary>
    public void CLNT()
    {
        Debug.Log("Unity关闭内推");
        s_jo.CallStatic("hidePushAd");
    }

    /// <summary>
    /// 判断是否是新的一天
    /// </summary>
    /// <returns></returns>
    public static bool isNewDay()
    {
        // Appends today's long date string, in the device culture's format, to a slash-separated
        // history in AllDay, so the first call on a date returns true and later ones false; the
        // match is by substring and the history grows by one entry per day.
        if (!PlayerPrefs.GetString("AllDay").Contains(DateTime.Now.ToLongDateString()))
        {
            PlayerPrefs.SetString("AllDay", PlayerPrefs.GetString("AllDay") + '/' + DateTime.Now.ToLongDateString());
            return true;
        }
        return false;
    }
    /// <summary>
    /// 判断当前场景是否是首次打开  执行一次；首次返回true ；非首次返回false；
    /// </summary>
    public bool GetOnFirstOpenScene(int sceneIndex)
    {
        // Only the active scene's flag is used up: for a matching index the first call returns
        // true and clears the flag. For any other index it returns that flag without clearing it.
        // An index outside the list, as every index is before Init fills it, returns false.
        if (sceneIndex >= OnFirstOpenScenes.Count) { return false; }
        if (sceneIndex == SceneManager.GetActiveScene().buildIndex)
        {
            if (OnFirstOpenScenes[sceneIndex])
            {
                OnFirstOpenScenes[sceneIndex] = false;
                Debug.Log("Unity==场景首次运行");
                return true;
            }
            else
            {
                Debug.Log("Unity==场景场景已经运行");
                return false;
            }
        }
        Debug.Log("Unity==场景编号不匹配");
        return OnFirstOpenScenes[sceneIndex];
    }
    #endregion

    public void AndroidSingle()
    {
        if (s_jo == null)
        {
            // Reads UnityPlayer.currentActivity; this only runs while s_jo is null, so the lookup
            // succeeds at most once.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            s_jo= jc.GetStatic<AndroidJavaObject>("currentActivity");

            if (s_jo == null)
            {
                Debug.LogError("get static object fail***");
            }
            else
            {
                Debug.Log("jni init finish");
            }
        }
    }

}

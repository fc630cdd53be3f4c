/*
 * Exercises the Android bridge singleton and the loading screen by driving the engine with Program
 * commands and reading the lines it writes to the console. Switches sets the AD_SWITCH and
 * HB_SWITCH environment variables that Init reads, so it must run before Init or Program.Start.
 * Count matches whole trimmed output lines such as "Android: PlayAd(0)", and Clear empties the
 * captured output so that later counts start from zero. Engine.Reset inside a test starts a second
 * run of the game within the same fixture.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The loading screen and the Android bridge's jobs, through the activity stand-in.</summary>
public class BridgeTests : Play
{
    [Fact]
    public void InitReadsTheSwitchesAndObAdFollowsThem()
    {
        // Ad switch "1" with HB "0" must select GUANGGAOBAO, and "0" with "1" must fall back to
        // Default; ObAd plays ad 0 exactly once in either case.
        Switches("1", "0");
        ExternalAndroidController.Inter.Init();
        Assert.Equal(ExternalAndroidController.GameType.GUANGGAOBAO, ExternalAndroidController.Inter.G_gameType);
        ExternalAndroidController.Inter.ObAd();
        Assert.Equal(1, Count("Android: PlayAd(0)"));
        Engine.Reset();
        Switches("0", "1");
        ExternalAndroidController.Inter.Init();
        Assert.Equal(ExternalAndroidController.GameType.Default, ExternalAndroidController.Inter.G_gameType);
        ExternalAndroidController.Inter.ObAd();
        Assert.Equal(1, Count("Android: PlayAd(0)"));
    }

    [Fact]
    public void LoadingScreenFillsItsSliderAndOpensTheMenu()
    {
        Switches("1", "1");
        Program.Start();
        var slider = Get<Slider>("slider");
        float most = 0;
        // 180 frames give the loading screen time to finish; the slider is sampled only while it
        // exists, because it is gone once the Menu scene is active.
        for (int i = 0; i < 180; i++)
        {
            Engine.Frame();
            if (slider) { most = Math.Max(most, slider.value); }
        }
        Assert.Equal(("Menu", 1), (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, Scene));
        Assert.True(most > 0.5f);
        // Both switches were "1", so both getters report 1 once Program.Start has run Init.
        Assert.Equal((1, 1), (ExternalAndroidController.Inter.GetAdSwitch, ExternalAndroidController.Inter.GetHbSwitch));
    }

    [Fact]
    public void PushAdHidesOutsideLevelAndShowsInside()
    {
        Switches("1", "0");
        ToLevel(1);
        Do("send Game_Manager onMenuClick", "wait 5");
        // Entering level 1 and then returning to the menu must log two hides and one show.
        Assert.Equal(2, Count("Android: hidePushAd()"));
        Assert.Equal(1, Count("Android: showPushAd()"));
    }

    [Fact]
    public void FirstRunEndsOneSecondIntoTheFirstLevel()
    {
        ToMenu();
        Assert.True(ExternalAndroidController.Inter.FirstOpenGame);
        // Waiting 4.2 seconds covers the load into build scene 2; FirstOpenGame is still true
        // there and clears only one second later.
        Do("send Main_Menu level1_Button", "send Main_Menu load_level", "wait 4.2");
        Assert.Equal(2, Scene);
        Assert.True(ExternalAndroidController.Inter.FirstOpenGame);
        Do("wait 1");
        Assert.False(ExternalAndroidController.Inter.FirstOpenGame);
    }

    [Fact]
    public void FirstVisitOfEachSceneAsksForOneInterstitial()
    {
        ToLevel(1);
        Do("send Game_Manager onMenuClick", "wait 5");
        // The Menu scene is visited both before and after the level, yet its request is counted
        // once.
        Assert.Equal(1, Count("Unity====Menu：场景下 播放广告"));
        Assert.Equal(1, Count("Unity====Level：场景下 播放广告"));
    }

    [Fact]
    public void SceneOpenedBeforeInitAsksForNoInterstitial()
    {
        // The scenes are registered without Program.Start, so Init has not run; the Menu scene
        // must then ask for no ad and must not throw ArgumentOutOfRangeException.
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        Do("wait 1");
        Assert.Equal((1, 0), (Scene, Count("Unity====Menu：场景下 播放广告")));
        Assert.DoesNotContain("ArgumentOutOfRangeException", Output);
    }

    [Fact]
    public void AdTipsAsksEachTimeItsDialogueOpens()
    {
        ToLevel(1);
        // Clear drops the ads logged while reaching the level, so only the two pause clicks are
        // counted; the resume asks for none.
        Clear();
        Do("send Game_Manager onPauseClick", "send Game_Manager onResumeClick", "send Game_Manager onPauseClick");
        Assert.Equal(2, Count("Android: PlayAd(0)"));
    }

    [Fact]
    public void TimedAdsEveryFifteenSecondsOnlyForAdTypes()
    {
        Switches("1", "0");
        ToMenu();
        Clear();
        // With the ad switch on, 31 seconds plus the L key must log two PlayAd(0) lines and the
        // running-time line; with both switches off, the same wait logs none.
        Do("wait 31", "key L");
        Assert.Equal(2, Count("Android: PlayAd(0)"));
        Assert.Contains("运行时间：", Output);
        Engine.Reset();
        Switches("0", "0");
        ToMenu();
        Clear();
        Do("wait 31");
        Assert.Equal(0, Count("Android: PlayAd(0)"));
    }

    [Fact]
    public void RewardVideoGrantsThePickedReward()
    {
        ToMenu();
        // Opening the reward logo shows CoinWd with 1000 as the amount on offer.
        Do("send RewardVideoManager OnClickRewardLogo");
        Assert.Equal("1000", Text("CoinCound"));
        Assert.True(On("CoinWd"));
        // Type 1 plays reward ad 1, and the return adds 1000 to p_Cash, leaves health_Index at its
        // starting 10000, shows Isget and closes CoinWd.
        Do("send RewardVideoManager Onclick_setADtype 1", "send RewardVideoManager OnClickWatchAd", "send RewardVideoManager ReturnRewardVideoAd");
        Assert.Equal(1, Count("Android: PlayAd(1)"));
        Assert.Equal((1000, 10000), (Pref("p_Cash"), Pref("health_Index")));
        Assert.True(On("Isget"));
        Assert.False(On("CoinWd"));
    }

    [Fact]
    public void RewardOfAnotherTypeGrantsNothingButCloses()
    {
        ToMenu();
        // Type 2 followed directly by the return grants neither cash nor life, yet CoinWd still
        // closes.
        Do("send RewardVideoManager OnClickRewardLogo", "send RewardVideoManager Onclick_setADtype 2", "send RewardVideoManager ReturnRewardVideoAd");
        Assert.Equal((0, 10000), (Pref("p_Cash"), Pref("health_Index")));
        Assert.False(On("CoinWd"));
    }

    [Fact]
    public void NewDayIsTrueOncePerDate()
    {
        // The first call saves today's long date in AllDay and returns true; a second call on the
        // same date returns false.
        Assert.True(ExternalAndroidController.isNewDay());
        Assert.False(ExternalAndroidController.isNewDay());
        Assert.Contains(DateTime.Now.ToLongDateString(), PlayerPrefs.GetString("AllDay"));
    }

    [Fact]
    public void CallsIntoJavaReachTheActivity()
    {
        Switches("1", "0");
        ToMenu();
        Do("send Main_Menu MoreGame");
        var bridge = ExternalAndroidController.Inter;
        // OBLB and OBQR pass their argument straight through, so "7" and "8" appear in the
        // offical_pay and readly_pay lines.
        bridge.OBLB("7");
        bridge.OBQR("8");
        Assert.Equal(1, bridge.UserDefined<int>("AdSwitch"));
        Assert.Contains("Android: MoreGame(0)\nAndroid: offical_pay(7)\nAndroid: readly_pay(8)", Output.Replace("\r", ""));
        // With the activity object cleared, UserDefined returns 0 instead of the switch value;
        // restoring s_jo puts the static back for any code that runs afterwards.
        var activity = ExternalAndroidController.s_jo;
        ExternalAndroidController.s_jo = null;
        Assert.Equal(0, bridge.UserDefined<int>("AdSwitch"));
        ExternalAndroidController.s_jo = activity;
    }
}

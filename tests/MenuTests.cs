/*
 * Plays the Menu scene through Program commands and checks which panels are active, which texts
 * show and what PlayerPrefs hold. Panel changes run behind animations, so most steps wait about
 * 1.1 seconds before asserting, and a check at 0.9 seconds shows the old panel still up. The store
 * tests step through planes by index and read each plane's price, owned state and first stat
 * slider. The purchase and reward tests start from the defaults of 0 cash and 10000 life.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu and the plane store, played in the example's Menu scene.</summary>
public class MenuTests : Play
{
    [Fact]
    public void PanelsChangeAfterTheirAnimations()
    {
        ToMenu();
        Clear();
        // At 0.9 seconds after play the menu is still active; by 1.1 seconds the store has
        // replaced it.
        Do("send Main_Menu play", "wait 0.9");
        Assert.True(On("menu"));
        Do("wait 0.2");
        Assert.Equal((false, true), (On("menu"), On("store_obj")));
        Do("send Main_Menu select_level_dialogue");
        Assert.Equal((false, true), (On("store_obj"), On("levelsDialogue")));
        Do("send Main_Menu levelToMenu", "wait 1.1");
        Assert.Equal((false, true), (On("levelsDialogue"), On("store_obj")));
        // Opened from the store, the level dialogue shows level 1 at once, with no wait.
        Do("send Store_Manager select_level_dialogue");
        Assert.Equal((true, "1"), (On("levelsDialogue"), Text("level_Number_Text")));
        Do("send Main_Menu levelToMenu", "wait 1.1", "send Main_Menu storeToMenu", "wait 1.1");
        Assert.Equal((false, true), (On("store_obj"), On("menu")));
        Do("send Main_Menu setting");
        Assert.Equal((false, true), (On("menu"), On("settingDialogue")));
        Do("send Main_Menu backToMenu", "wait 1.1");
        Assert.Equal((true, false), (On("menu"), On("settingDialogue")));
        Do("send Main_Menu store_View", "wait 1.1");
        Assert.Equal((true, true), (On("store_obj"), On("bg_Store_Sprite")));
        // Four interstitial requests are expected across this walk through the panels, counted
        // from the Clear at the start.
        Assert.Equal(4, Count("Android: PlayAd(0)"));
    }

    [Fact]
    public void EscapeOpensTheQuitDialogue()
    {
        ToMenu();
        // Escape opens the quit dialogue in place of the menu; noButton brings the menu back after
        // its animation, and yesButton quits.
        Do("key Escape");
        Assert.Equal((true, false), (On("quitDialogue"), On("menu")));
        Do("send Main_Menu noButton", "wait 1.1");
        Assert.Equal((false, true), (On("quitDialogue"), On("menu")));
        Do("key Escape", "send Main_Menu yesButton");
        Assert.True(Engine.QuitCalled);
    }

    [Fact]
    public void MissionPickerShowsTheLevelAndTypesItsObjective()
    {
        ToMenu();
        // Level 2 is still locked, so picking it shows the disabled start button, levels_buttons1
        // instead of levels_buttons0, and no mission text.
        Do("send Main_Menu play", "wait 1.1", "send Main_Menu select_level_dialogue", "send Main_Menu level2_Button");
        Assert.Equal(("2", false, true), (Text("level_Number_Text"), On("start"), On("start_disable")));
        Assert.Equal((true, false, false), (On("levels_buttons1"), On("levels_buttons0"), On("missions_Text")));
        Do("send Main_Menu level1_Button", "wait 1");
        Assert.Equal((true, false, true), (On("start"), On("start_disable"), On("missions_Text")));
        // The objective types out over time: one second in, it is a non-empty prefix shorter than
        // the full 18 characters, and four seconds later it is complete.
        Assert.InRange(Text("mission0").Length, 1, 17);
        Assert.StartsWith(Text("mission0"), "Fly to the helipad");
        Do("wait 4");
        Assert.Equal("Fly to the helipad", Text("mission0"));
        Do("send Main_Menu load_level", "wait 5");
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void FirstPlayShortOfLifeLoadsNothing()
    {
        ToMenu();
        // 9999 is one below the 10000 that a first play costs, so load_level stays in scene 1 and
        // shows no loading panel.
        PlayerPrefs.SetInt("health_Index", 9999);
        Do("send Main_Menu level1_Button", "send Main_Menu load_level", "wait 5");
        Assert.Equal((1, false), (Scene, On("loading")));
    }

    [Fact]
    public void SoundAndMusicSettingsAreSavedAndApplied()
    {
        Program.Start();
        // SFX is saved before the scene's start runs, so the saved 0 is applied and soundOff
        // shows.
        PlayerPrefs.SetInt("SFX", 0);
        Do("wait 3");
        Assert.Equal((0, true, false), (MyAudioSettings.soundEffects, On("soundOff"), On("soundOn")));
        // The bool argument becomes the saved value: true gives SFX 1 and false gives
        // BackgroundSound 0, so the flying sound plays and the awake music does not.
        Do("send Main_Menu MenuSound_click true", "send Main_Menu MenuMusic_click false");
        Assert.Equal((1, 0), (Pref("SFX"), Pref("BackgroundSound")));
        Assert.Equal((true, false), (Get<AudioSource>("FlyAudioSources0").isPlaying, Get<AudioSource>("awakeAudioSources0").isPlaying));
        Do("send Main_Menu music");
        Assert.Equal((true, false), (On("musicOff"), On("musicOn")));
    }

    [Fact]
    public void StoreShowsOnePlaneWithItsPriceAndStats()
    {
        ToMenu();
        // Next_player moves from plane 0 to plane 1, which costs 20000, is not owned, and has its
        // first stat at 60 percent on both the slider and the label.
        Do("send Main_Menu play", "wait 1.1", "send Store_Manager Next_player");
        Assert.Equal((true, false, "20000"), (On("players1"), On("players0"), Text("plane_Price")));
        Assert.Equal((true, false, "60 %", 60f), (On("price_container"), On("owned"), Text("Accessories_percent0"), Get<Slider>("Accessories_slider0").value));
        Do("send Store_Manager Previous_player");
        // Plane 0 is owned from the start and, being the first plane, has no previous button.
        Assert.Equal((true, false, true), (On("owned"), On("previous"), On("next")));
        Do("send Store_Manager plane6_click");
        // plane6_click jumps straight to the last plane, which has no next button and a full first
        // stat.
        Assert.Equal((true, false, "100 %"), (On("players6"), On("next"), Text("Accessories_percent0")));
    }

    [Fact]
    public void BuyingAPlanePaysAndMarksItOwned()
    {
        ToMenu();
        PlayerPrefs.SetInt("p_Cash", 200000);
        // Plane 2 costs 40000, so 200000 - 40000 = 160000 is left and plane_2 is saved as 1.
        Do("send Main_Menu play", "wait 1.1", "send Store_Manager plane2_click", "send Store_Manager buy_plane");
        Assert.Equal((160000, 1), (Pref("p_Cash"), Pref("plane_2")));
        Assert.Equal((true, true, false), (On("BuyCompletePage"), On("owned"), On("price_container")));
        Do("send Store_Manager plane5_click", "send Store_Manager buy_plane");
        // Plane 5 cannot be bought even with enough cash: it raises the cash alert with a
        // different message and takes nothing.
        Assert.Equal((true, "敬请期待！", 160000), (On("alert_cash"), Text("cash_not_enough"), Pref("p_Cash")));
    }

    [Fact]
    public void BuyingShortOfCashAlerts()
    {
        ToMenu();
        // With 0 cash, buying plane 1 shows the alert and NotGlodPage and changes no pref; the
        // alert is gone within 0.6 seconds.
        Do("send Main_Menu play", "wait 1.1", "send Store_Manager plane1_click", "send Store_Manager buy_plane");
        Assert.Equal((true, "现金不够！", true), (On("alert_cash"), Text("cash_not_enough"), On("NotGlodPage")));
        Assert.Equal((0, 0), (Pref("p_Cash"), Pref("plane_1")));
        Do("wait 0.6");
        Assert.False(On("alert_cash"));
    }

    [Fact]
    public void LifeAndCashRewardsAddUpAndCloseTheirDialogues()
    {
        ToMenu();
        // reward_life closes ad_life_dialogue, so the dialogue is opened by hand first.
        GameObject.Find("Main_Menu").GetComponent<Menu_Manager>().ad_life_dialogue.SetActive(true);
        Do("send Store_Manager reward_life");
        // reward_life adds 10000 to the starting 10000, and both life labels then show 20000.
        Assert.Equal((20000, "20000", "20000", false), (Pref("health_Index"), Text("life_cash_menu"), Text("life_cash_Levels"), On("ad_life_dialogue")));
        Do("send Store_Manager reward_life_Bundle1", "send Store_Manager reward_life_Bundle2", "send Store_Manager Update_Cash 500");
        // The two bundles together add 150000 (20000 + 150000 = 170000), and Update_Cash adds 500
        // to the empty cash.
        Assert.Equal((170000, 500, "500"), (Pref("health_Index"), Pref("p_Cash"), Text("cash_Menu2")));
        Do("send Store_Manager inapp_cash");
        Assert.True(On("inapp_cash_dialogue"));
        Do("send Store_Manager close_inapp_dialogue");
        Assert.False(On("inapp_cash_dialogue"));
    }

    [Fact]
    public void TimeAwayGrantsLifeForEachSixMinutes()
    {
        Program.Start();
        // 13 minutes away hold two whole six-minute spans, each worth 10000 life: 10000 + 2 ×
        // 10000 = 30000.
        PlayerPrefs.SetString("lastTime", DateTime.Now.AddMinutes(-13).ToString());
        Do("wait 3");
        Assert.Equal("30000", Text("life_cash_menu"));
    }

    [Fact]
    public void TimeAwayUnderSixMinutesGrantsNothing()
    {
        Program.Start();
        // Five minutes is less than one span, so life stays at 10000.
        PlayerPrefs.SetString("lastTime", DateTime.Now.AddMinutes(-5).ToString());
        Do("wait 3");
        Assert.Equal(10000, Pref("health_Index"));
    }
}

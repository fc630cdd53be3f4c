/*
 * Drives missions in the Level scenes, which are build scene 2 for level 1 and build scene 4 for
 * level 3. Flight outcomes come from writing the static flags and counters that the mission code
 * watches, such as Game_Manager.isComplete, isFailed and collisionDetect.isWaterDetected, and then
 * waiting for its Update to react. The Play constructor resets those statics before each test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Mission jobs in the Level scenes, reached from the menu. The flight code's part is played by setting
/// the statics it sets.</summary>
public class MissionTests : Play
{
    [Fact]
    public void FirstPlayChargesItsCostAndTheDemoHintWaitsForTheThrottle()
    {
        // The first entry into level 1 takes its 10000 cost, leaving 0 life with level_played
        // saved as 1.
        ToLevel(1);
        Assert.Equal((0, 1, "现金: 0"), (Pref("health_Index"), Pref("level_played"), Text("life_Health")));
        Assert.Equal((true, true, true), (On("gamePlay"), On("joyStick"), On("hand")));
        // Moving the throttle to 0.6 dismisses the demo hand within 0.8 seconds and saves Demo as
        // 1.
        Get<Slider>("throtle_Slider").value = 0.6f;
        Do("wait 0.8");
        Assert.Equal((1, false), (Pref("Demo"), On("hand")));
    }

    [Fact]
    public void SeagullLevelSwitchesViewThenSlowsTime()
    {
        ToLevel(3);
        // At 1.5 seconds the seagull view has replaced the main camera while time still runs at
        // normal speed; by 4 seconds it runs at half speed.
        Do("wait 1.5");
        Assert.Equal((true, false), (On("segull"), Get<Camera>("main_Camera").enabled));
        Assert.Equal(1f, Time.timeScale);
        Do("wait 2.5");
        Assert.Equal(0.5f, Time.timeScale);
    }

    [Fact]
    public void IntroCameraHandsOverToFollowAfterThreeSeconds()
    {
        ToLevel(1);
        var intro = GameObject.Find("Camera_Start_anim");
        Assert.True(intro.GetComponent<SmoothLookAt>().enabled);
        Do("wait 3");
        Assert.Equal((false, true), (intro.GetComponent<SmoothLookAt>().enabled, intro.GetComponent<SmoothFollow>().enabled));
    }

    [Fact]
    public void PauseAndResumeByButtonAndEscape()
    {
        ToLevel(1);
        Do("send Game_Manager onPauseClick");
        Assert.Equal((0f, true, false, false), (Time.timeScale, On("pauseDialogue"), On("gamePlay"), Get<AudioSource>("FlyAudioSources0").isPlaying));
        Do("send Game_Manager onResumeClick");
        Assert.Equal((1f, false, true, true), (Time.timeScale, On("pauseDialogue"), On("gamePlay"), Get<AudioSource>("FlyAudioSources0").isPlaying));
        Do("key Escape");
        Assert.Equal((0f, true), (Time.timeScale, On("pauseDialogue")));
        Do("key Escape");
        Assert.Equal((1f, false), (Time.timeScale, On("pauseDialogue")));
    }

    [Fact]
    public void CompleteAwardsStarsScoreAndLifeOnce()
    {
        ToLevel(1);
        Clear();
        // Three collected objects light the first two stars; completion adds 8000 cash, restores
        // life to 10000, unlocks level 2, and asks for one result ad and one interstitial.
        Game_Manager.sprite_obj_count = 3;
        Game_Manager.isComplete = true;
        Do("wait 1");
        Assert.Equal((true, true, false, true), (On("stars_on_Complete0"), On("stars_on_Complete1"), On("stars_on_Complete2"), On("completeDialogue")));
        Assert.Equal((8000, 10000, 2), (Pref("p_Cash"), Pref("health_Index"), Pref("level_Unlocked")));
        Assert.Equal((1, 1), (Count("Android: PlayAd(result)"), Count("Android: PlayAd(0)")));
    }

    [Fact]
    public void FailedAfterACrashShowsWrongLandingOnce()
    {
        ToLevel(1);
        Clear();
        // The water flag selects the wrong-landing message over the empty-tank one.
        collisionDetect.isWaterDetected = true;
        Game_Manager.isFailed = true;
        Do("wait 1");
        Assert.Equal((true, true, false), (On("failedDialogue"), On("Wrong_Landing"), On("fuel_end_text")));
        Assert.Equal(1, Count("Android: PlayAd(0)"));
    }

    [Fact]
    public void AfterAMissionButtonsLoadScenesAndAReplayIsFree()
    {
        ToLevel(1);
        // The restart reloads scene 2 without charging again, so life stays at 0 after the first
        // play's cost.
        Do("send Game_Manager onRestartClick", "wait 3");
        Assert.Equal((2, 0, true), (Scene, Pref("health_Index"), On("gamePlay")));
        Do("send Game_Manager onMenuClick", "wait 3");
        Assert.Equal((1, true), (Scene, On("menu")));
        // A replay of level 1 loads even with 0 life; Continue then returns to the Menu scene with
        // the store open instead of the main menu.
        Do("send Main_Menu level1_Button", "send Main_Menu load_level", "wait 5", "send Game_Manager Continue", "wait 3");
        Assert.Equal((1, false, true), (Scene, On("menu"), On("store_obj")));
    }

    [Fact]
    public void FuelRunsDownWarnsOnceAndAnEmptyTankFailsTheMission()
    {
        ToLevel(1);
        Get<Slider>("throtle_Slider").value = 0.5f;
        // Once landed with the throttle at 0.5, fuel drains: by 51 seconds only the fuel2 mark is
        // left and the warning sound is unmuted, and 15 seconds later the empty tank fails the
        // mission.
        HeliController.islanded_Success = true;
        Do("wait 51");
        Assert.Equal((true, false, false), (On("fuel2"), On("fuel1"), Get<AudioSource>("fuel_audio").mute));
        Do("wait 15");
        Assert.Equal((true, true, false), (On("failedDialogue"), On("fuel_end_text"), On("Wrong_Landing")));
    }

    [Fact]
    public void ShortOfLifeTheAlertShowsAndItsRewardReloadsTheMission()
    {
        ToMenu();
        // Taking 5000 leaves 5000, below the 10000 cost, so the alert shows instead of gameplay;
        // the bonus adds 10000 to make 15000, and the reload charges 10000, leaving 5000.
        Do("send Main_Menu level1_Button", "send Main_Menu load_level", "send Store_Manager Update_Life -5000", "wait 5");
        Assert.Equal((true, false), (On("Alert"), On("gamePlay")));
        Do("send Game_Manager bonus_health_granted");
        Assert.Equal((15000, false), (Pref("health_Index"), On("Alert")));
        Do("wait 3");
        Assert.Equal((2, 5000, true), (Scene, Pref("health_Index"), On("gamePlay")));
    }

    [Fact]
    public void CheckpointSoundsOnceWithinSeventyUnits()
    {
        ToLevel(1);
        // The player is moved to z 440, and the checkpoint sound must play only once within the
        // following second.
        GameObject.Find("Player_Collection0").transform.position = new Vector3(0, 0, 440);
        Do("wait 1");
        Assert.Equal(1, Count("Sound: pass_through_squares"));
    }
}

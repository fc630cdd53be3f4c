/*
 * Drives the game through the Play base class's scripted steps ("send" an object a method with
 * optional arguments, "wait" seconds, "drag" by an offset), then checks scene index, object
 * visibility, component state, saved preferences and counted log lines. Each test sets up from the
 * menu (or from Program.Start) and asserts on tuples, so one assertion compares several values at
 * once.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The loading bar, sound, level pages, drag, data wipe and scene calls, through the example.</summary>
public class ScriptTests : Play
{
    [Fact]
    public void LoadingBarFollowsTheLoadAndGoesAway()
    {
        ToMenu();
        Do("send SliderMgr enableSlider 3", "wait 2.05");
        // Partway through the load the scene index is still 1, the bar is shown, and its value
        // sits strictly inside the range, neither empty nor full.
        Assert.Equal((1, true), (Scene, On("LoadingBar")));
        Assert.InRange(Get<Slider>("LoadingBar").value, 0.1f, 0.9f);
        Do("wait 0.5");
        // Half a second later scene 3 is active and the bar is hidden again.
        Assert.Equal((3, false), (Scene, On("LoadingBar")));
    }

    [Fact]
    public void StalledLoadFallsBackToOneSceneLoad()
    {
        ToMenu();
        Do("send SliderMgr enableSlider 3", "wait 2.05");
        // The pending load stalls: the engine drops it, as if it never finished.
        ((IList)typeof(Engine).GetField("loads", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        // Despite the cleared load, scene 3 is reached within six seconds, the bar is hidden, and
        // the fallback marker is logged exactly once.
        Do("wait 6");
        Assert.Equal((3, false, 1), (Scene, On("LoadingBar"), Count("====使用备用加载方案")));
    }

    [Fact]
    public void ScenesLoadByIndexAndByName()
    {
        ToMenu();
        Do("send AdShow Splash", "wait 0.1");
        Assert.Equal(0, Scene);
        // Loading by name yields index 2 and records "Level" in loadSceneName.
        GameSceneInit.LoadScene("Level");
        Do("wait 0.1");
        Assert.Equal((2, "Level"), (Scene, GameSceneInit.loadSceneName));
    }

    [Fact]
    public void SourcesFollowTheSettingsAndEffectsSound()
    {
        Program.Start();
        // The preference is set after start, so the three-second wait lets the sources pick it up:
        // only the awake sources stop.
        PlayerPrefs.SetInt("BackgroundSound", 0);
        Do("wait 3");
        Assert.Equal((false, true, true), (Get<AudioSource>("awakeAudioSources0").isPlaying, Get<AudioSource>("PlaneAudioSources0").isPlaying, Get<AudioSource>("FlyAudioSources0").isPlaying));
        // A star effect logs its sound once, and the pause call stops both plane and fly sources.
        Do("send PlaySound PlayStarSound", "send PlaySound flySound_Pause");
        Assert.Equal(1, Count("Sound: star_Sound"));
        Assert.Equal((false, false), (Get<AudioSource>("PlaneAudioSources0").isPlaying, Get<AudioSource>("FlyAudioSources0").isPlaying));
    }

    [Fact]
    public void SoundOffPausesTheSourcesPastAnEmptySlot()
    {
        ToMenu();
        var sound = Get<PlaySound>("PlaySound");
        // A null in slot 0 of each array checks that pausing carries on to the real source in slot
        // 1.
        sound.awakeAudioSources = new[] { null, sound.awakeAudioSources[0] };
        sound.PlaneAudioSources = new[] { null, sound.PlaneAudioSources[0] };
        sound.FlyAudioSources = new[] { null, sound.FlyAudioSources[0] };
        Do("send Main_Menu MenuMusic_click false", "send Main_Menu MenuSound_click false");
        Assert.Equal((false, false, false), (sound.awakeAudioSources[1].isPlaying, sound.PlaneAudioSources[1].isPlaying, sound.FlyAudioSources[1].isPlaying));
    }

    [Fact]
    public void EffectsAreSilentWithSoundEffectsOff()
    {
        ToMenu();
        Do("send Main_Menu MenuSound_click false", "send PlaySound PlayStarSound");
        Assert.Equal(0, Count("Sound: star_Sound"));
    }

    [Fact]
    public void LevelPagesTurnSnapAndScale()
    {
        ToMenu();
        Do("send Main_Menu play", "wait 1.1", "send Main_Menu select_level_dialogue", "wait 2");
        var pages = Get<ScrollRectSnap>("LevelPages");
        var scroll = Get<ScrollRect>("LevelPages");
        Assert.Equal((1, false, true), (pages.index, On("previous_btn"), On("next_btn")));
        // The custom comparer sums both absolute differences and accepts under 0.01: the centred
        // page scales to 1.2, its neighbour to 0.5.
        Assert.Equal((1.2f, 0.5f), (Get<Transform>("items1").localScale.x, Get<Transform>("items0").localScale.x), (a, b) => System.Math.Abs(a.Item1 - b.Item1) + System.Math.Abs(a.Item2 - b.Item2) < 0.01f);
        // NextItem moves from index 1 to 0, which swaps which turn button is shown.
        Do("send LevelPages NextItem", "wait 2");
        Assert.Equal((0, true, false), (pages.index, On("previous_btn"), On("next_btn")));
        Do("send LevelPages OnDrag");
        // A drag ending near position 1 snaps to index 0, while 0.6 snaps to index 1.
        scroll.horizontalNormalizedPosition = 0.99f;
        Do("send LevelPages DragEnd", "wait 2");
        Assert.Equal(0, pages.index);
        Do("send LevelPages OnDrag");
        scroll.horizontalNormalizedPosition = 0.6f;
        Do("send LevelPages DragEnd", "wait 2");
        Assert.Equal(1, pages.index);
    }

    [Fact]
    public void OneLevelPageHasNoTurnsAndSnapsToItsPoint()
    {
        ToMenu();
        // Set before the dialogue opens, so the page count of one is in force when it lays out.
        Engine.Objects.First(o => o.name == "LevelPages").GetComponent<ScrollRectSnap>().screens = 1;
        Do("send Main_Menu play", "wait 1.1", "send Main_Menu select_level_dialogue", "wait 2");
        Assert.Equal((0, false, false), (Get<ScrollRectSnap>("LevelPages").index, On("previous_btn"), On("next_btn")));
        Do("send LevelPages OnDrag", "send LevelPages DragEnd", "wait 2");
        // With one page, a drag end snaps back to within 0.01 of the start.
        Assert.InRange(Get<ScrollRect>("LevelPages").horizontalNormalizedPosition, 0f, 0.01f);
    }

    [Fact]
    public void PagesOpenOnTheOtherPageAfterContinuingPastLevelThree()
    {
        ToMenu();
        Game_Manager.isLevel_Continue = true;
        Game_Manager.current_Level_unlocked = 4;
        Do("send Main_Menu select_level_dialogue", "wait 2");
        // Opening with continue and level 4 unlocked starts on index 0 instead of the default
        // index 1.
        Assert.Equal(0, Get<ScrollRectSnap>("LevelPages").index);
    }

    [Fact]
    public void DragMovesTheObjectByTheMouse()
    {
        ToMenu();
        Do("drag RewardVideoManager 40 -20");
        var at = GameObject.Find("RewardVideoManager").transform.position;
        Assert.Equal((40f, -20f), (at.x, at.y));
    }

    [Fact]
    public void DeleteAllDataClearsEverySavedValue()
    {
        ToMenu();
        Do("send DeleteAllPlayerPrefs DeleteAllData");
        Assert.False(PlayerPrefs.HasKey("health_Index") || PlayerPrefs.HasKey("level_Unlocked"));
    }
}

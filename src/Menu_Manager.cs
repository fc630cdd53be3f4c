/*
 * Drives a main-menu scene. It switches between the menu, store, level-select, settings and quit
 * panels, stores level progress and audio choices in PlayerPrefs, and hands the chosen level to a
 * sliderMgr found by name. Most panel changes follow one pattern: an Animation clip plays
 * backwards by setting its speed to -1 and its time to its length, then an Invoke about one second
 * later swaps the active panels and sets the speed back to 1. Menu_Manager reads the static flags
 * of MyAudioSettings for its icons and calls its toggles, which write the flipped value to
 * PlayerPrefs. Static fields such as instance, isPlay and is_videoForlevel expose state to other
 * scripts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Menu_Manager : MonoBehaviour
{
	

	int levelUnlocked;
	bool isEscape;
	/// <summary>
	/// Assigned in Start, not Awake, so it is set only after this object's Start has run.
	/// </summary>
	public static Menu_Manager instance;
	public GameObject  store_manager_;

	public GameObject player;
	public GameObject static_plane;

	bool isSound = true;
	bool isMusic = true;

	//MENU buttons
	public GameObject menu;

	public GameObject quitDialogue;

	public GameObject levelsDialogue;
	public GameObject[] levels_buttons;
	public GameObject[] levels_disable_buttons;
	public Text missions_Text;

	// for lvl panel images
	public GameObject[] plane_images;

	public GameObject settingDialogue;

	public GameObject soundOn;
	public GameObject soundOff;

	public GameObject musicOn;
	public GameObject musicOff;

	public GameObject store_obj;

	public GameObject bg_Menu_Sprite;
	public GameObject bg_Store_Sprite;

	public bool deletePrefs;
	public bool unlock_All_levels;


	//level selection
	int level_number = 1;
	/// <summary>
	/// Highest unlocked level, read from the "level_Unlocked" pref; select_level compares the
	/// chosen number against it to enable or disable the start button.
	/// </summary>
	int level_unlocked = 1;

	public Text level_Number_Text;

	#region Animations

	/// <summary>
	/// Stays false for a few seconds after play or store_View, so Escape cannot open the quit
	/// dialogue while panels are still animating.
	/// </summary>
	bool anim_played = true;

	public static bool isPlay = false;

	Animation menu_ani, store_ani, quit_ani, level_ani, setting_ani;

	#endregion

	//for sliders increment
	public GameObject container_Slider;
	public GameObject start, start_disable,locked_levels, loading, temploading;

	public GameObject health_dialogue, inapp_cash_dialogue, ad_life_dialogue;

	void Awake()
	{

		// Seeds progress on first run so that level 1 is playable. The unlock_All_levels switch
		// then overwrites the value with 6, the highest level number handled here.
		if (!PlayerPrefs.HasKey("level_Unlocked"))
		{
			PlayerPrefs.SetInt("level_Unlocked",1);
		}
		if(unlock_All_levels)
		{
			PlayerPrefs.SetInt("level_Unlocked", 6);
		}


		// level_played still holds its default 0 at this point, so a fresh install records level
		// index 0 as played.
		if (!PlayerPrefs.HasKey("level_played"))
		{
			PlayerPrefs.SetInt("level_played", level_played);
		}

		level_played = PlayerPrefs.GetInt ("level_played");

		level_unlocked_refresh();


		store_ani = store_obj.GetComponent<Animation>();
		quit_ani = quitDialogue.GetComponent<Animation>();
		level_ani = levelsDialogue.GetComponent<Animation>();
		setting_ani = settingDialogue.GetComponent<Animation>();
		menu_ani = menu.GetComponent<Animation>();

		obj_text = all_objective_text;
	}

	public void level_unlocked_refresh()
	{
		
			if (PlayerPrefs.HasKey("level_Unlocked"))
			{
				level_unlocked = PlayerPrefs.GetInt("level_Unlocked");

				level_Number_Text.text = "1";

				// Once more than three levels are unlocked, the locked_levels object is hidden.
				if (level_unlocked > 3)
				{
				locked_levels.SetActive (false);
				}
			}
		
	}
	// Use this for initialization
	void Start()
	{
		instance = this;
		Time.timeScale = 1.0f;
		level_number = 1;
		isEscape = false;
		isPlay = false;
		is_videoForlevel = false;

		// A value of 1 means on and 0 means off; any other value leaves both icons as set in the
		// scene.
		if (MyAudioSettings.background == 1)
		{

			musicOff.SetActive(false);
			musicOn.SetActive(true);
		}
		else if (MyAudioSettings.background == 0)
		{
			musicOff.SetActive(true);
			musicOn.SetActive(false);
		}

		if (MyAudioSettings.soundEffects == 1)
		{
			soundOff.SetActive(false);
			soundOn.SetActive(true);
		}
		else if (MyAudioSettings.soundEffects == 0)
		{
			soundOff.SetActive(true);
			soundOn.SetActive(false);
		}


		// Coming back from a level skips the menu and opens the store directly. The slider
		// container appears after 1.01 s.
		if (Game_Manager.isLevel_Continue)
		{
			menu.SetActive(false);
			store_obj.SetActive(true);
			isPlay = true;
			static_plane.SetActive(false);

			Store_Manager.instance.plane_price_refresh();

			Invoke("activate_container_Slider", 1.01f);
		}
		else
		{
			level_selection_pannel();
		}

		// This runs after the Invoke above is scheduled, so the container starts hidden and only
		// the delayed call shows it.
		container_Slider.SetActive (false);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

	}

	void hideAdmobBanner()
	{
	}

	void showAdmobIntestital()
	{
		if (PlayerPrefs.GetString("AdStatus") == "true")
		{
		}
	}

	/// <summary>
	/// Shows a Heyzap interstitial only when the "AdStatus" string pref equals "true".
	/// </summary>
	void show_Mediation()
	{
		if (PlayerPrefs.GetString("AdStatus") == "true")
		{
			Heyzap.HZInterstitialAd.Show ();
		}
	}

	// Update is called once per frame
	void Update()
	{

		// While this inspector switch is on, every pref is erased on every frame.
		if (deletePrefs)
		{
			PlayerPrefs.DeleteAll();
		}

		// Escape opens the quit dialogue once. isEscape stays true until noButton, backToMenu or
		// levelToMenu clears it, so repeated presses do nothing.
		if (Input.GetKeyDown(KeyCode.Escape) && anim_played)
		{
			if (!isEscape) { isEscape = true; play_click_anim_active(); }
		}
	}


	#region Play Button
	void play_click_anim_active()
	{
		quitDialogue.SetActive(true);
		menu.SetActive(false);
		menu_ani["menu_anim"].speed = 1.0f;

		Invoke("show_aplovinVid", 0.8f);
	}

	void show_aplovinVid(){
		
	}
	void anim_played_set()
	{
		anim_played = true;
	}

	/// <summary>
	/// Plays quit_anim in reverse from its end. One second later quit_reverse_anim hides the
	/// dialogue and resets the speed, so the next opening plays forward.
	/// </summary>
	void play_quit()
	{
		quit_ani["quit_anim"].speed = -1.0f;
		quit_ani["quit_anim"].time = quit_ani["quit_anim"].length;
		quit_ani.Play("quit_anim");

		Invoke("quit_reverse_anim", 1.0f);
	}


	void quit_reverse_anim()
	{
		quitDialogue.SetActive(false);
		menu.SetActive(true);
		quit_ani["quit_anim"].speed = 1.0f;
	}

	/// <summary>
	/// Timeline from the click: the menu reverse animation starts; delay_play shows the store at 1
	/// s; the temporary loading overlay is visible from 1 s to 3 s; the ad check runs at 1.2 s; the
	/// slider container appears at 2.01 s; Escape works again at 4 s.
	/// </summary>
	public void play()
	{
		click_sound();

		isPlay = true;

		anim_played = false;
		Invoke("anim_played_set", 4.0f);
		static_plane.SetActive(false);

		 Store_Manager.instance.plane_price_refresh();

		play_click_anim();


		Invoke("activate_container_Slider", 2.01f);

		Invoke("activate_temploading", 1.0f);
		Invoke("deactivate_temploading", 3.0f);

		Invoke("showAdmobIntestital", 1.2f);
		ExternalAndroidController.Inter.ObAd();
	 
	}


	void activate_container_Slider()
	{
		container_Slider.SetActive(true);
	}

	/// <summary>
	/// delay_play is scheduled for 1 s to line up with the reversed clip. It also sets the speed
	/// back to 1, because without that reset the next Play would run backwards.
	/// </summary>
	void play_click_anim()
	{
		Invoke("delay_play", 1.0f);
		menu_ani["menu_anim"].speed = -1.0f;
		menu_ani["menu_anim"].time = menu_ani["menu_anim"].length;
		menu_ani.Play("menu_anim");
	}

	void delay_play()
	{
		menu.SetActive(false);
		store_obj.SetActive(true);
		menu_ani["menu_anim"].speed = 1.0f;
	}



	#endregion

	#region selectLevel Dialog

	public void select_level_dialogue()
	{
		click_sound();
		store_obj.SetActive(false);
		levelsDialogue.SetActive(true);
		
		Store_Manager.instance.active_plane_acessaries();
	}

	#endregion

	#region More Dialog

	public void more()
	{
		click_sound();
	}
	#endregion

	#region Share Dialog

	public void share()
	{
		click_sound();

	}
	public void fbShare()
	{
		click_sound();

	}

	public void link_modrenGalaxy()
	{
	}
	public void link_VrXracer()
	{
	}

	#endregion

	#region Setting Dialog
	public void setting()
	{
		click_sound();

		menu.SetActive(false);

		settingDialogue.SetActive(true);
		ExternalAndroidController.Inter.ObAd();
	}
	#endregion


	#region store Button
	/// <summary>
	/// Uses the same reversed menu transition as play but shows no loading overlay; Escape is
	/// blocked for 2 s.
	/// </summary>
	public void store_View()
	{
		click_sound();
		isPlay = true;
		anim_played = false;
		Invoke("anim_played_set", 2.0f);
		play_click_anim();
		bg_Store_Sprite.SetActive(true);
		bg_Menu_Sprite.SetActive(false);
		 Store_Manager.instance.plane_price_refresh();

		Invoke("activate_container_Slider", 2.01f);
		ExternalAndroidController.Inter.ObAd();
	}

	#endregion

	#region BackTo Menu Buttons
	public void backToMenu()
	{
		click_sound();
		isEscape = false;

		back_2_menu();
		static_plane.SetActive(true);
		isPlay = false;
	}

	void back_2_menu()
	{
		// backToMenu always reverses "setting_anim 1", even when the levels dialogue is the one
		// open, because back_2_menu_anim hides both dialogues.
		setting_ani["setting_anim 1"].speed = -1.0f;
		setting_ani["setting_anim 1"].time = setting_ani["setting_anim 1"].length;
		setting_ani.Play("setting_anim 1");
		Invoke("back_2_menu_anim", 1.0f);
	}

	void back_2_menu_anim()
	{
		menu.SetActive(true);
		levelsDialogue.SetActive(false);
		settingDialogue.SetActive(false);
		setting_ani["setting_anim 1"].speed = 1.0f;

	}

	#endregion

	#region Level Button
	public void levelToMenu()
	{
		click_sound();
		isEscape = false;

		
		level_2_menu();

		static_plane.SetActive(true);
		isPlay = false;
	}

	void level_2_menu()
	{
		level_ani["levels_anim"].speed = -1.0f;
		level_ani["levels_anim"].time = level_ani["levels_anim"].length;
		level_ani.Play("levels_anim");
		Invoke("level_2_menu_activation", 1.0f);
	}

	void level_2_menu_activation()
	{
		levelsDialogue.SetActive(false);
		store_obj.SetActive(true);
		level_ani["levels_anim"].speed = 1.0f;
	}
	#endregion

	#region Store Button
	public void storeToMenu()
	{
		click_sound();
		storeToMenu_anim_play();
		bg_Store_Sprite.SetActive(false);
		bg_Menu_Sprite.SetActive(true);
		static_plane.SetActive(true);
		// isPlay is cleared at once, while store_2_menu only hides the store panel after the 1 s
		// reversal.
		Store_Manager.instance.enable_plane_OnBack();
		isPlay = false;
	}

	void storeToMenu_anim_play()
	{
		Invoke("store_2_menu", 1.0f);
		store_ani["store_anim"].speed = -1.0f;
		store_ani["store_anim"].time = store_ani["store_anim"].length;
		store_ani.Play("store_anim");
	}

	void store_2_menu()
	{
		store_obj.SetActive(false);
		menu.SetActive(true);
		store_ani["store_anim"].speed = 1.0f;
	}


	#endregion

	#region Iap Button

	#endregion

	#region QuitDialoge Buttons
	public void noButton()
	{
		click_sound();
		isEscape = false;
		play_quit();
	}
	public void yesButton()
	{
		click_sound();
		Application.Quit();
	}
	#endregion


	#region Scene Load and activations

	public void startLevel()
	{
	GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(1);
	}

	#endregion

	#region  Booleans assignment

	/// <summary>
	/// Flips only the local flag and the icons. MyAudioSettings and PlayerPrefs are left untouched,
	/// unlike in MenuSound_click.
	/// </summary>
	public void sound()
	{
		isSound = !isSound;

		if (isSound)
		{
			soundOff.SetActive(false);
			soundOn.SetActive(true);
		}
		else
		{
			soundOff.SetActive(true);
			soundOn.SetActive(false);
		}
	}


	public void music()
	{
		isMusic = !isMusic;

		if (isMusic)
		{
			musicOff.SetActive(false);
			musicOn.SetActive(true);
		}
		else
		{
			musicOff.SetActive(true);
			musicOn.SetActive(false);
		}
	}

	#endregion


	/// <summary>
	/// status is the wanted on state. Example with status true: soundEffects is forced to 0, the
	/// toggle stores 1 - 0 = 1 and returns it, so effects end on. With status false the stored
	/// value ends at 0. The PlaySound checks then apply the new value.
	/// </summary>
	public void MenuSound_click(bool status)
	{
		soundOff.SetActive(!status);
		soundOn.SetActive(status);
		if (status)
		{
			MyAudioSettings.soundEffects = 0;
			MyAudioSettings.soundEffects = MyAudioSettings.ToggleSaveSoundEffectsSettings();
		}
		else
		{
			MyAudioSettings.soundEffects = 1;
			MyAudioSettings.soundEffects = MyAudioSettings.ToggleSaveSoundEffectsSettings();

		}

		PlaySound.instance.PlaneSoundCheck();
		PlaySound.instance.flySoundCheck();
	}

	/// <summary>
	/// Same force-then-toggle pattern as MenuSound_click, applied to background music: true stores
	/// 1, false stores 0, then BgMusicCheck applies it.
	/// </summary>
	public void MenuMusic_click(bool status)
	{
		musicOff.SetActive(!status);
		musicOn.SetActive(status);
		if (status)
		{
			MyAudioSettings.background = 0;

			MyAudioSettings.background = MyAudioSettings.ToggleSaveBackgroundSoundSettings();
		}
		else
		{
			MyAudioSettings.background = 1;
			MyAudioSettings.background = MyAudioSettings.ToggleSaveBackgroundSoundSettings();

		}
		PlaySound.instance.BgMusicCheck();
	}

	#region Level_Selection

	public static bool show_Admob_Once = true;

	#region level_1-6_selection

	/// <summary>
	/// One objective string per level, indexed by level number minus one; print_text reads entries
	/// up to index 5.
	/// </summary>
	public string[] all_objective_text;


	string[] obj_text;

	public Text[] mission;

	string[] empty_array;

	/// <summary>
	/// Seconds waited after each typed character in print_text, on top of one frame.
	/// </summary>
	public float letterPause = 0.2f;

	int level_played;

	public GameObject video_panel;

	public static bool is_videoForlevel;

	public void level1_Button()
	{
		select_level(1);
	}

	public void level2_Button()
	{
		select_level(2);
	}

	public void level3_Button()
	{
		select_level(3);
	}

	public void level4_Button()
	{
		select_level(4);
	}

	public void level5_Button()
	{
		select_level(5);
	}

	public void level6_Button()
	{
		select_level(6);
	}

	/// <summary>
	/// Updates the shown number and the button group, restarts the objective typewriter, then
	/// enables start when level_unlocked &gt;= number. Example: with level_unlocked 2 and number 4,
	/// start is disabled. If level 1 is picked while locked, the buttons are left as they were.
	/// </summary>
	void select_level(int number)
	{
		level_number = number;
		level_Number_Text.text = level_number.ToString();
		level_selection_pannel();

		obj_text = all_objective_text;
		// Stops the previous typewriter so that two coroutines never append letters to the mission
		// texts at the same time.
		StopAllCoroutines();
		StartCoroutine(print_text());

		if (level_unlocked >= number)
		{
			start.SetActive(true);
			start_disable.SetActive(false);

			if (number == 3)
			{
				locked_levels.SetActive(false);
			}
		}
		else if (number != 1)
		{
			start.SetActive(false);
			start_disable.SetActive(true);
		}

		click_sound();
	}

	/// <summary>
	/// Clears every mission text, shows only the current level's, then appends one character per
	/// step. Example: with letterPause 0.2 and a 20-character objective, typing takes about 4 s
	/// plus 20 frames. While levelsDialogue is inactive, letters are skipped rather than delayed,
	/// so closing the panel mid-text leaves the text partial.
	/// </summary>
	IEnumerator print_text()
	{
		foreach (Text text in mission)
		{
			text.text = "";
		}

		if (level_number >= 1 && level_number <= 6)
		{
			int index = level_number - 1;

			mission[index].gameObject.SetActive(true);
			mission[index].enabled = true;
			disable_text();

			foreach (char letter in obj_text[index].ToCharArray())
			{
				if (levelsDialogue.activeInHierarchy)
				{
					mission[index].text += letter;
				}
				yield return 0;
				yield return new WaitForSeconds(letterPause);
			}
		}
	}

	void disable_text()
	{
		foreach (Text text in mission)
		{
			// Compares object references, so only the current level's Text stays enabled.
			if (text != mission[level_number - 1])
			{
				text.enabled = false;
			}
		}
	}

	/// <summary>
	/// Levels come in two groups of three buttons. Example for level 5: index is 4 and first is 3,
	/// so levels_buttons[4] is shown alongside the disabled versions of 3 and 5, and the other
	/// group is not touched. missions_Text appears only when level_played equals this index.
	/// </summary>
	void level_selection_pannel()
	{
		if (level_number < 1 || level_number > 6)
		{
			return;
		}

		int index = level_number - 1;
		int first = index < 3 ? 0 : 3;

		for (int i = first; i < first + 3; i++)
		{
			levels_buttons[i].SetActive(i == index);
		}

		for (int i = first; i < first + 3; i++)
		{
			levels_disable_buttons[i].SetActive(i != index);
		}

		// plane_images change only for level 1; other levels leave them as they were.
		if (level_number == 1)
		{
			plane_images[0].SetActive(true);
			plane_images[1].SetActive(false);
			plane_images[2].SetActive(false);
		}

		if (level_played == index)
		{
			missions_Text.gameObject.SetActive(true);
			missions_Text.text = " 10000";
		}
		else
		{
			missions_Text.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// A level loads freely unless it is the one recorded as played; in that case the health_Index
	/// pref must reach its threshold. Example: level 3 with level_played 2 needs at least 20000.
	/// Loading shows the overlay and calls level1 to level6 by name 2 s later.
	/// </summary>
	public void load_level()
	{
		if (level_number >= 1 && level_number <= 6)
		{
			int[] required_health = { 10000, 10000, 20000, 30000, 40000, 50000 };

			if (level_played != level_number - 1 || PlayerPrefs.GetInt("health_Index") >= required_health[level_number - 1])
			{
				activate_loading();
				// The built string has to match a method name exactly, or Invoke finds nothing to
				// call.
				Invoke("level" + level_number, 2.0f);
			}
		}

		click_sound();
	}

	void activate_loading()
	{
		loading.SetActive(true);
	}

	void activate_temploading()
	{
		temploading.SetActive(true);
	}

	void deactivate_temploading()
	{
		temploading.SetActive(false);
	}

	/// <summary>
	/// Each levelN passes N + 1 to enableSlider, while startLevel passes 1.
	/// </summary>
	public void level1()
	{
		GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(2);
	}

	public void level2()
	{
		GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(3);
	}

	public void level3()
	{
		GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(4);
	}

	public void level4()
	{
		GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(5);
	}

	public void level5()
	{
		GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(6);
	}

	public void level6()
	{
		GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(7);
	}

	public void watch_video()
	{
		// Only sets the static flag; Start and close_videoPanel reset it.
		is_videoForlevel = true;
	}

	public void close_videoPanel()
	{
		is_videoForlevel = false;
		video_panel.SetActive(false);
	}

	void click_sound()
	{
		PlaySound.instance.PlayButtonSound();
	}

	public void MoreGame()
	{
		ExternalAndroidController.Inter.UserDefined("MoreGame", "0");
	}
	#endregion
	#endregion
}

/// <summary>
/// Holds the two audio flags as statics (1 for on, 0 for off, default 1), which Menu_Manager.Start
/// reads to set its icons.
/// </summary>
public class MyAudioSettings : MonoBehaviour
{
	//for sound
	public static int background = 1;
	public static int soundEffects = 1;


	void Awake()
	{
		// Volume is muted while the stored values load, then set back to 1. A missing "SFX" or
		// "BackgroundSound" key keeps the default of 1.
		AudioListener.volume = 0;
		if (PlayerPrefs.HasKey("SFX"))
		{
			soundEffects = PlayerPrefs.GetInt("SFX");
		}

		if (PlayerPrefs.HasKey("BackgroundSound"))
		{
			background = PlayerPrefs.GetInt("BackgroundSound");
		}
		AudioListener.volume = 1;
	}

	/// <summary>
	/// Writes the opposite of the current soundEffects value (1 - 1 = 0, 1 - 0 = 1), saves it and
	/// returns the stored value. Callers assign the result back themselves.
	/// </summary>
	public static int ToggleSaveSoundEffectsSettings()
	{
		PlayerPrefs.SetInt("SFX", 1 - soundEffects);
		PlayerPrefs.Save();

		return PlayerPrefs.GetInt("SFX");
	}

	/// <summary>
	/// Toggles the save background sound settings.
	/// </summary>
	/// <returns>The save background sound settings.</returns>
	public static int ToggleSaveBackgroundSoundSettings()
	{
		// Mirrors the sound-effects toggle for the "BackgroundSound" key and the background flag.
		PlayerPrefs.SetInt("BackgroundSound" , 1 - background);
		PlayerPrefs.Save();

		return PlayerPrefs.GetInt("BackgroundSound");
	}




}

    /*
     * Runs one level scene. On load it picks the player craft from the stored plane number,
     * charges the cash needed to enter the level, and schedules the camera intro and the HUD with
     * timed Invoke calls. Update then watches the static pause, complete and failed flags that
     * other scripts raise. It switches dialogues, sounds and time scale once for each outcome, and
     * on completion it saves score, cash and the unlocked level to PlayerPrefs. A repeating timer
     * drains a fuel gauge made of image objects and tells the player object when fuel runs out.
     * Button handlers pause, resume, buy or grant cash and fuel, and leave the scene by passing a
     * scene index to the sliderMgr component on the SliderMgr object.
     */
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class Game_Manager : MonoBehaviour
    {
        /// <summary>
        /// When set in the inspector, Start repeats the throttle hint until the player first pushes
        /// the throttle past half.
        /// </summary>
        public bool isDemo_level;
        /// <summary>
        /// When true, level_type shows the segull view and never schedules game_Play_active or
        /// game_Play_Sound.
        /// </summary>
        public bool isSegull_level;
        public GameObject segull;
        /// <summary>
        /// These static flags keep their values across scene loads, so Start clears them each time
        /// a level loads.
        /// </summary>
        public static bool isPause;
        public static bool isComplete;
        /// <summary>
        /// Set true in Start and cleared by the completion branch of Update, so rewards are paid
        /// once per load.
        /// </summary>
        bool isCompleteOnce;
        public static bool isLevelShow;
        public static bool isFailed;
        bool isFailedOnce = true;
        bool onFailedCallOnce = true;
        public Text current_level_text;
        /// <summary>
        /// Scene index handed to sliderMgr by the Continue, menu and next buttons.
        /// </summary>
        public int menuLevelNumber = 1;
        int currentLevelNumber;

        public int current_Level = 1;
        public GameObject[] Player_Collection;
        public GameObject player;
        public GameObject gamePlay;
        Animation play_anim;
        public GameObject pauseDialogue;
        public GameObject completeDialogue;
        public GameObject failedDialogue;
        public GameObject scoreObj;
        public GameObject joyStick;
        public GameObject Camera_Start_anim;
        public Camera main_Camera;
        Text scoreText;
        /// <summary>
        /// Total score, persisted as p_Cash. Start loads it only when that key exists; otherwise it
        /// keeps its current static value.
        /// </summary>
        public static int score;
        int current_score;
        public GameObject loading;
        public Text life_Health;
        public GameObject Alert;
        /// <summary>
        /// Reset to 0 in Start and read once on completion to pick stars, score bonus and cash
        /// bonus. Values above 4 match no case.
        /// </summary>
        public static int sprite_obj_count;

        public GameObject[] stars_on_Complete;
        public static bool isLevel_Continue;


        public Text cashEarned;//show on complete panel
        public Text lifeCash; //show on complete panel
        public static int current_Level_unlocked = 1;

        public GameObject throtle_Slider;
        Slider th_Slider;
        public GameObject handle_anim;
        public GameObject hand;
        bool isCamera;

        public GameObject squareCheckPoint;
        bool isSquare_Sound = true;
        private int player_number;


        /// <summary>
        /// Assigned only for player numbers 0 to 4. For 5 and 6 it stays unassigned.
        /// </summary>
        [HideInInspector] public HeliController hel;

        public static Game_Manager instance;


        public GameObject[] fuel;
        public GameObject alert_fuel;
        public GameObject fuel_Counter_bg;
        public GameObject fuel_end_text;
        /// <summary>
        /// Index of the fuel image currently shown. Each qualifying tick lowers it by one, and
        /// below 0 the fuel is gone. The fuel array must have more elements than the highest index
        /// reached.
        /// </summary>
        int fuel_index = 11;
        /// <summary>
        /// Latches true on the first tick that sees the throttle above 0. Fuel only drains after
        /// that.
        /// </summary>
        bool isConsumeFuel;
        /// <summary>
        /// Read once in Start for InvokeRepeating, so changing it after Start does not change the
        /// tick interval.
        /// </summary>
        public float fuel_decrease_rate = 5;
        public static bool end_fuel_once;

        public bool isPlaying;
        bool alert_fuel_once = true;

        /// <summary>
        /// Player cash balance, persisted under health_Index. The starting value only seeds that
        /// key when it does not exist yet. Level entry costs are subtracted from it in show_health.
        /// </summary>
        public static int index = 100000;
        int add_health_val;
        public static bool ad_bonus_health = true;
        public AudioSource fuel_audio;


        public GameObject Wrong_Landing;
        /// <summary>
        /// Number of paid level entries, persisted under level_played. show_health charges a level
        /// only when this equals the level number minus 2.
        /// </summary>
        int level_played;
        private void Awake()
        {
            instance = this;
            player_number = Store_Manager.plane_number;

            Screen.sleepTimeout = SleepTimeout.NeverSleep;


            // On a first run this stores the field's default 0, so the GetInt below always reads a
            // stored value.
            if (!PlayerPrefs.HasKey("level_played")) {
                         PlayerPrefs.SetInt("level_played", level_played);
                    }
                level_played = PlayerPrefs.GetInt("level_played");



        }

        void Start()
        {
        
        // Cases 0 to 4 also fetch and enable the craft's HeliController. Cases 5 and 6 only assign
        // player. Any other number keeps the inspector value of player.
        switch (player_number)
        {
            case 0:
                player = Player_Collection[0];
               hel= player.GetComponent<HeliController>();
                hel.enabled = true;
                break;

            case 1:
                player = Player_Collection[1];
                hel = player.GetComponent<HeliController>();
                hel.enabled = true;
                break;
            case 2:
                player = Player_Collection[2];
                hel = player.GetComponent<HeliController>();
                hel.enabled = true;
                break;
            case 3:
                player = Player_Collection[3];
                hel = player.GetComponent<HeliController>();
                hel.enabled = true;
                break;
            case 4:
                player = Player_Collection[4];
                hel = player.GetComponent<HeliController>();
                hel.enabled = true;
                break;
            case 5:
                player = Player_Collection[5];
                break;
            case 6:
                player = Player_Collection[6];
                break;

        }

            // Time.timeScale persists across scene loads, and this class sets it to 0 on pause and
            // 0.5 in the segull view, so it is reset to 1 here.
            Time.timeScale = 1;

            isPause = false;
            isLevelShow = false;
            isFailed = false;
            isFailedOnce = true;
            isComplete = false;
            isCompleteOnce = true;
            onFailedCallOnce = true;
            isLevel_Continue = false;
            isConsumeFuel = false;
            end_fuel_once = false;
            alert_fuel_once = true;

            ad_bonus_health = true;
            // The fuel warning audio stays muted until changeFuelImage reaches the low-fuel point.
            fuel_audio.mute = true;

            pauseDialogue.SetActive(false);
            completeDialogue.SetActive(false);
            failedDialogue.SetActive(false);
            scoreText = scoreObj.GetComponent<Text>();
            loading.SetActive(false);
            sprite_obj_count = 0;
            current_Level_unlocked = 1;

            if (PlayerPrefs.HasKey("p_Cash"))
            {
                score = PlayerPrefs.GetInt("p_Cash");
            }

            // The first check seeds the key from the current static index, so the second always
            // runs and leaves index equal to the stored balance.
            if (!PlayerPrefs.HasKey("health_Index"))
            {
                PlayerPrefs.SetInt("health_Index", index);
            }

            if (PlayerPrefs.HasKey("health_Index"))
            {
                index = PlayerPrefs.GetInt("health_Index");
            }
            // Must follow the balance load, because show_health charges the entry cost against
            // index and then starts the level or opens the alert.
            show_health();


            // After 3 seconds isCamera is set, and the next Update hands the camera from
            // SmoothLookAt to SmoothFollow.
            Invoke("disable_start_camera", 3);

            // Cached before the demo timer starts, because play_throtle_animation reads th_Slider.
            th_Slider = throtle_Slider.GetComponent<Slider>();
            InvokeRepeating("countScore", 0.2f, 0.2f);
            // The rate is both the first delay and the interval. With the default 5, fuel_index
            // goes from 11 to -1 in 13 qualifying ticks (11 down to 2, bumped back once at 1, then
            // 1, 0, -1), which is about 65 seconds of counted flight.
            InvokeRepeating("changeFuelImage", fuel_decrease_rate, fuel_decrease_rate);

            current_level_text.text = "" + current_Level;
            play_anim = gamePlay.GetComponent<Animation>();


            if (isDemo_level)
            {
                InvokeRepeating("play_throtle_animation", 1.5f, 0.2f);

            }
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
        /// <summary>
        /// Called 2 seconds after level_type on segull levels. It moves the view from the main
        /// camera to the segull object and, 2.5 seconds later, halves the time scale. That speed
        /// stays until a resume, a completion or the next Start sets it back to 1.
        /// </summary>
        void segull_camera() {
            main_Camera.enabled = false;
            main_Camera.GetComponent<SmoothFollow>().enabled = false;
            segull.SetActive(true);
            Invoke("time_scale_down",2.5f);
        }
        void time_scale_down() {
            Time.timeScale = 0.5f;
        }
        /// <summary>
        /// Repeats every 0.2 s on demo levels. While the Demo pref is 0 (also its value when the
        /// key is missing) and the game_play clip is not running, it keeps the throttle_slide hint
        /// playing. Once the slider passes 0.5 it stores Demo as 1 and hides the hand hints; after
        /// that both checks fail on every later call.
        /// </summary>
        void play_throtle_animation()
        {
            if (PlayerPrefs.GetInt("Demo") == 0 && !play_anim.IsPlaying("game_play"))
            {
                play_anim["throttle_slide"].speed = 1;
                play_anim.Play("throttle_slide");
            }
            if (th_Slider.value > 0.5f && PlayerPrefs.GetInt("Demo") == 0)
            {
                PlayerPrefs.SetInt("Demo", 1);
                handle_anim.GetComponent<Image>().enabled = false;
                handle_anim.SetActive(false);
                hand.SetActive(false);
            }
        }

    /// <summary>
    /// Scheduled 1 s after level_type on normal levels, half a second after the HUD appears.
    /// </summary>
    void game_Play_Sound()
    {
            PlaySound.instance.PlayFollowRouteSound();
    }
    /// <summary>
    /// Scheduled 0.5 s after level_type. StopSameLayer stops any other clip on the same layer
    /// before game_play plays. The resume paths make the same call.
    /// </summary>
    void game_Play_active()
    {
        gamePlay.SetActive(true);
        play_anim.Play("game_play", PlayMode.StopSameLayer);
        PlaySound.instance.PlayIncreaseSpeedSound();
        joyStick.SetActive(true);
    }
    /// <summary>
    /// Charges the entry cost for levels 2 to 7, then starts the level or shows the out-of-cash
    /// alert. A level is charged only when level_played equals its number minus 2; any other
    /// level_played shows the balance and starts free. Costs are 10000 for levels 2 and 3, then
    /// 20000, 30000, 40000 and 50000 for levels 4 to 7. For any other level number no case runs and
    /// nothing is started here. The balance is saved at the end on every path.
    /// </summary>
    void show_health()
        {
            switch (current_Level)

            {
                case 2:

                    // If the 10000 cost is covered, it is deducted and the entry is recorded, so
                    // later loads of this level take the free branch.
                    if (level_played == 0)
                    {
                        if (index >= 10000)
                        {
                            index -= 10000;
                            level_played++;
                            PlayerPrefs.SetInt("level_played", level_played);
                            life_Health.text = "现金: " + index;

                        level_type();


                        isPlaying = true;
                        }
                        else
                        {
                            // The charge failed, so level_played is not advanced and the same
                            // charge is tried again on the next load.
                            alert_dialogue();

                        }



                }
                    else
                {
                    // Reached for any level_played other than 0, including values left by later
                    // levels.
                    life_Health.text = "现金: " + index;

                    level_type();
                    isPlaying = true;
                }


                break;

                case 3:
                    if (level_played == 1)
                {
                    if (index >= 10000)
                    {
                        index -= 10000;
                        level_played++;
                        PlayerPrefs.SetInt("level_played", level_played);
                        life_Health.text = "现金: " + index;


                        level_type();

                        isPlaying = true;
                    }
                    else
                    {
                        alert_dialogue();
                    }
                   }
                else
                {
                    life_Health.text = "现金: " + index;
                    level_type();
                    isPlaying = true;

                }

                        break;

                case 4:

            if (level_played == 2)
            {
                // Example: level 4 with level_played 2 and index 25000 leaves 5000 and stores
                // level_played 3. With index 15000 the alert opens and isPlaying stays false.
                if (index >= 20000)
                {
                    index -= 20000;
                    level_played++;
                    PlayerPrefs.SetInt("level_played", level_played);
                    life_Health.text = "现金: " + index;

                    level_type();
                    isPlaying = true;
                }
                else
                {
                    alert_dialogue();
                }
            }
            else
            {
                life_Health.text = "现金: " + index;
                level_type();
                isPlaying = true;

            }

                    break;

                case 5:

            if (level_played == 3)
            {
                if (index >= 30000)
                {
                    index -= 30000;
                    level_played++;
                    PlayerPrefs.SetInt("level_played", level_played);
                    life_Health.text = "现金: " + index;

                    level_type();
                    isPlaying = true;
                }
                else
                {
                    alert_dialogue();
                }
            }
            else
            {
                life_Health.text = "现金: " + index;
                level_type();
                isPlaying = true;

            }

                    break;
                case 6:


            if (level_played == 4)
            {
                if (index >= 40000)
                {
                    index -= 40000;
                    level_played++;
                    PlayerPrefs.SetInt("level_played", level_played);
                    life_Health.text = "现金: " + index;

                    level_type();
                    isPlaying = true;
                }
                else
                {
                    alert_dialogue();
                }
            }
            else
            {
                life_Health.text = "现金: " + index;
                level_type();
                isPlaying = true;

            }

                    break;




                case 7:


            if (level_played == 5)
            {
                if (index >= 50000)
                {
                    index -= 50000;
                    level_played++;
                    PlayerPrefs.SetInt("level_played", level_played);
                    life_Health.text = "现金: " + index;

                    level_type();
                    isPlaying = true;
                }
                else
                {
                    alert_dialogue();
                }
            }
            else
            {
                life_Health.text = "现金: " + index;
                level_type();
                isPlaying = true;

            }

                    break;




            }
            // Saved even when nothing was charged, so the stored balance always matches index
            // after show_health.
            PlayerPrefs.SetInt("health_Index", index);


        }

    /// <summary>
    /// Stops the flying sound and replaces the HUD and joystick with the Alert panel. Escape is
    /// ignored in Update while Alert is active.
    /// </summary>
    void alert_dialogue()
    {
        PlaySound.instance.flySound_Pause();
        isPlaying = false;
        gamePlay.SetActive(false);
        Alert.SetActive(true);
        joyStick.SetActive(false);

        showAdmob_Banner();
    }
    /// <summary>
    /// Only schedules the intro. The delays let the level's start camera run before the HUD or the
    /// segull view appears.
    /// </summary>
    void level_type()
    {
        if (isSegull_level)
        {
            Invoke("segull_camera", 2f);
        }
        else
        {
            Invoke("game_Play_active", 0.5f);
            Invoke("game_Play_Sound", 1f);
        }
    }
    /// <summary>
    /// Sets the shared ad_bonus_health flag true, which Bonus_fuel sets false.
    /// </summary>
    public void Bonus_health()
        {
            ad_bonus_health = true;

            button_click_sound();

        }

        /// <summary>
        /// Refunds the entry cost of the current level, using the same table as show_health, and
        /// reloads the current scene. The failed charge did not advance level_played, so the reload
        /// charges again. Example: level 5 with 12000 becomes 42000 here, then 12000 after the
        /// reload's show_health.
        /// </summary>
        public void bonus_health_granted()
        {
            switch (current_Level)

            {
                case 2:

                    index += 10000;


                    break;

                case 3:

                    index += 10000;




                    break;

                case 4:

                    index += 20000;

                    break;

                case 5:

                    index += 30000;


                    break;
                case 6:

                    index += 40000;


                    break;

                case 7:

                    index += 50000;


                    break;




            }
            PlayerPrefs.SetInt("health_Index", index);
            // The active scene index, so the level reloads itself through sliderMgr.
            currentLevelNumber = Application.loadedLevel;
            Alert.SetActive(false);



            loading.SetActive(true);
            PlaySound.instance.PlaneSoundCheck();
            PlaySound.instance.flySoundCheck();
            GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(currentLevelNumber);
            HideAdmobBanner();
        }

        /// <summary>
        /// Runs once, 3 seconds after Start. Update does the actual camera switch on the next
        /// frame.
        /// </summary>
        void disable_start_camera()
        {
            isCamera = true;
        }

        /// <summary>
        /// Clearing isCamera at the end makes Update perform this switch only once.
        /// </summary>
        void came_on()
        {
            Camera_Start_anim.GetComponent<SmoothLookAt>().enabled = false;
            Camera_Start_anim.GetComponent<SmoothFollow>().enabled = true;

            isCamera = false;
        }

        void popUpAd()
        {
        if (PlayerPrefs.GetString("AdStatus") == "true") { }
         
        }
        void popUpAd_Hide()
        {
        }

        void unity_ad()
        {
        if (PlayerPrefs.GetString("AdStatus") == "true")
        {
           

        }
    }
        void showAdmob_Banner()

        {
        if (PlayerPrefs.GetString("AdStatus") == "true") { }
         

        }
        void HideAdmobBanner()
        {
         

        }
        /// <summary>
        /// Twenty zero-second waits, each resuming on a later frame, come before the status check.
        /// </summary>
        IEnumerator showAdmob_int()
        {
            for (int c = 0; c < 20; c++)
            {
                yield return new WaitForSeconds(0.0f);
            }
        if (PlayerPrefs.GetString("AdStatus") == "true"){}
        }

        void hide_admob_int()

        {
        

        }

        /// <summary>
        /// Every frame it finishes the camera handoff, toggles pause on Escape, and reacts once
        /// each to the complete and failed flags that other scripts set.
        /// </summary>
        private void Update()
        {
            if (isCamera) { came_on(); }
            // Escape is ignored after an outcome, while the Alert panel is up, and while the fuel
            // counter is shown.
            if ((Input.GetKeyDown(KeyCode.Escape)) && !isComplete && !isFailed && !Alert.activeInHierarchy && !fuel_Counter_bg.activeInHierarchy)
            {
                isPause = !isPause;

                if (isPause)
                {
                // With the fuel alert open, Escape closes it instead of pausing. The flag is
                // flipped back, the warning audio is unmuted and the fuel counter is shown, which
                // also stops fuel ticks and Escape while it stays active.
                if (alert_fuel.activeInHierarchy)
                {
                    isPause = !isPause;
                    fuel_audio.mute = false;
                    Invoke("active_gameplay", 2f);
                    alert_fuel.SetActive(false);
                    fuel_Counter_bg.SetActive(true);

                    HideAdmobBanner();
                }
                else {

                    PlaySound.instance.flySound_Pause();
                    button_click_sound();
                    // Time scale 0 freezes physics and scaled-time timers such as Invoke until
                    // resume sets it back to 1.
                    Time.timeScale = 0;
                    pauseDialogue.SetActive(true);
                    gamePlay.SetActive(false);
                    completeDialogue.SetActive(false);
                    failedDialogue.SetActive(false);
                    joyStick.SetActive(false);
                    unity_ad();
                    showAdmob_Banner();

                }
                   
                }
                else
                {
                    // Unpausing restores time, the flight sounds, the HUD and the joystick, and
                    // replays game_play, as onResumeClick does.
                    Time.timeScale = 1;

                    PlaySound.instance.PlaneSoundCheck();
                    PlaySound.instance.flySoundCheck();
                    pauseDialogue.SetActive(false);
                    joyStick.SetActive(true);

                    play_anim.Play("game_play", PlayMode.StopSameLayer);
                    gamePlay.SetActive(true);
                    completeDialogue.SetActive(false);
                    failedDialogue.SetActive(false);
                    popUpAd_Hide();

						HideAdmobBanner ();
                }

            }




            // Completion runs once per load and waits while paused. The reward depends on
            // sprite_obj_count.
            if (isComplete && !isFailed && !isPause && isCompleteOnce)
            {
                ExternalAndroidController.Inter.ObAd("result");
                isCompleteOnce = false;
                PlaySound.instance.flySound_Pause();
                PlaySound.instance.PlayCompleteSound();
                // The cash bonus is added to the balance read back from prefs, not to the index
                // field.
                add_health_val = PlayerPrefs.GetInt("health_Index");

                // Score bonus is 2000 times (count + 1). Counts 0 and 1 give one star, 2 and 3
                // give two, and 4 gives three, each with its own star sound. Cash bonus is 10000
                // at 3 and 20000 at 4. Example: count 3 adds 8000 to score, shows two stars and
                // saves balance + 10000.
                switch (sprite_obj_count)
                {
                    case 0:
                        current_score += 2000;
                        stars_on_Complete[0].SetActive(true);
                        Invoke("mission_complete_Reward", 0.1f);
                        lifeCash.text = "0";

                        break;
                    case 1:
                        current_score += 4000;
                        stars_on_Complete[0].SetActive(true);
                        Invoke("mission_complete_Reward", 0.1f);
                        lifeCash.text = "0";
                        break;
                    case 2:
                        current_score += 6000;//6000
                        stars_on_Complete[0].SetActive(true);
                        stars_on_Complete[1].SetActive(true);
                        Invoke("mission_complete_Reward", 0.1f);
                        Invoke("mission_complete_Reward", 0.4f);
                        lifeCash.text = "0";
                        break;
                    case 3:
                        current_score += 8000;//8000
                        stars_on_Complete[0].SetActive(true);
                        stars_on_Complete[1].SetActive(true);
                        Invoke("mission_complete_Reward", 0.1f);
                        Invoke("mission_complete_Reward", 0.4f);
                        add_health_val += 10000;
                        lifeCash.text = "10000";
                        break;
                    case 4:
                        current_score += 10000;//10000
                        stars_on_Complete[0].SetActive(true);
                        stars_on_Complete[1].SetActive(true);
                        stars_on_Complete[2].SetActive(true);
                        Invoke("mission_complete_Reward", 0.1f);
                        Invoke("mission_complete_Reward", 0.5f);
                        Invoke("mission_complete_Reward", 0.7f);
                        lifeCash.text = "20000";
                        add_health_val += 20000;
                        break;


                }

                // The stored unlocked level only rises; replaying an earlier level never lowers
                // it.
                if (PlayerPrefs.GetInt("level_Unlocked") < current_Level)
                {
                    PlayerPrefs.SetInt("level_Unlocked", current_Level);
                }
                current_Level_unlocked = current_Level;
                // current_score starts at 0 on each load and this block runs once, so it holds
                // only this level's bonus.
                score += current_score;
                PlayerPrefs.SetInt("health_Index", add_health_val);
                PlayerPrefs.SetInt("p_Cash", score);

                gamePlay.SetActive(false);
                completeDialogue.SetActive(true);
                ExternalAndroidController.Inter.ObAd();
                joyStick.SetActive(false);
                Invoke("mission_complete_Welldone", 0.96f);

                cashEarned.text = "" + current_score;
                // Restores normal speed in case the segull slowdown left it at 0.5.
                Time.timeScale = 1;

                unity_ad();
                showAdmob_Banner();

            }
            // Failure is handled once per load and waits while paused or after completion.
            if (isFailed && !isPause && !isComplete && isFailedOnce)
            {
                isFailedOnce = false;

                if (ExternalAndroidController.Inter.G_gameType == ExternalAndroidController.GameType.GUANGGAOBAO) 
                    {
                    ExternalAndroidController.Inter.ObAd();
                }

            // Picks the failure reason. A water or environment hit while fuel remains shows
            // Wrong_Landing when it is assigned. fuel_index below 0 without
            // plane_activator.is_missionTimeOver shows the fuel-empty text. In other cases neither
            // is shown.
            if ((collisionDetect.isWaterDetected && fuel_index >= 0) || (collisionDetect.environment_collision && fuel_index >= 0) ) {
                 if(Wrong_Landing != null) {
                    Wrong_Landing.SetActive(true);}
                } 
                else if (fuel_index <0 && !plane_activator.is_missionTimeOver) {
                fuel_end_text.SetActive(true);
                }


                PlaySound.instance.flySound_Pause();
                PlaySound.instance.PlayFailedSound();
                gamePlay.SetActive(false);
                joyStick.SetActive(false);
                failedDialogue.SetActive(true);
                ExternalAndroidController.Inter.ObAd();

                if (onFailedCallOnce)
                {
                    onFailedCallOnce = false;
                    popUpAd();
                    showAdmob_Banner();

                }

            }
        }
        void mission_complete_Welldone()
        {
            PlaySound.instance.PlayWelldoneSound();
        }
        void mission_complete_Reward()
        {
            PlaySound.instance.PlayStarSound();
        }


        /// <summary>
        /// Repeats every 0.2 s but only plays the pass-through sound, once per load, when the
        /// player first comes within 70 units of squareCheckPoint. The check is skipped when the
        /// checkpoint is unassigned or destroyed.
        /// </summary>
        void countScore()
        {


            if (squareCheckPoint)
            {
                float _distance = Vector3.Distance(player.transform.position, squareCheckPoint.transform.position);


                if (_distance < 70 && isSquare_Sound)
                {
                    isSquare_Sound = false;
                    PlaySound.instance.PlayPassThroughSound();

                }
            }

        }

        /// <summary>
        /// Toggles isPause, but only the pausing side changes the UI and time scale. A click while
        /// paused clears the flag without restoring the HUD, which is left to onResumeClick. The ad
        /// call runs on both sides.
        /// </summary>
        public void onPauseClick()
        {

            isPause = !isPause;

            if (isPause)
            {
                button_click_sound();

                PlaySound.instance.flySound_Pause();
                Time.timeScale = 0;
                pauseDialogue.SetActive(true);
                gamePlay.SetActive(false);
                completeDialogue.SetActive(false);
                failedDialogue.SetActive(false);
                joyStick.SetActive(false);
                unity_ad();
                showAdmob_Banner();
            }
            ExternalAndroidController.Inter.ObAd("pause");
        }
        /// <summary>
        /// Clears isPause outright instead of toggling, so it is correct whatever state the flag
        /// was in.
        /// </summary>
        public void onResumeClick()
        {
            Time.timeScale = 1;
            PlaySound.instance.PlaneSoundCheck();
            PlaySound.instance.flySoundCheck();
            isPause = false;
            button_click_sound();
            pauseDialogue.SetActive(false);
            play_anim.Play("game_play", PlayMode.StopSameLayer);
            gamePlay.SetActive(true);
            completeDialogue.SetActive(false);
            failedDialogue.SetActive(false);
            joyStick.SetActive(true);
            popUpAd_Hide();

				HideAdmobBanner ();
        }
        /// <summary>
        /// isLevel_Continue is static and keeps its value through the scene load. Start clears it
        /// again when a level scene loads.
        /// </summary>
        public void Continue()
        {
            Time.timeScale = 1;
            isPause = false;
            button_click_sound();
            isLevel_Continue = true;
            loading.SetActive(true);
            GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(menuLevelNumber);
            HideAdmobBanner();
            hide_admob_int();

        }

        /// <summary>
        /// Raises the static isLevelShow before loading the menu scene index. Start resets it on
        /// the next level load.
        /// </summary>
        public void onMenuClick()
        {
            Time.timeScale = 1;
            button_click_sound();
            Alert.SetActive(false);
            isLevelShow = true;
            loading.SetActive(true);
            GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(menuLevelNumber);
            HideAdmobBanner();
            hide_admob_int();
            popUpAd_Hide();
        }
        public void onNextClick()
        {
            Time.timeScale = 1;
            button_click_sound();
            isLevelShow = true;
            Alert.SetActive(false);
            loading.SetActive(true);
            GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(menuLevelNumber);
            HideAdmobBanner();
            hide_admob_int();

        }
        /// <summary>
        /// Reloads the active scene index. If this level was already paid, level_played was saved
        /// at that time, so the reload enters free.
        /// </summary>
        public void onRestartClick()
        {
            Time.timeScale = 1;
            currentLevelNumber = Application.loadedLevel;
            Alert.SetActive(false);
            loading.SetActive(true);
            GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(currentLevelNumber);
            button_click_sound();
            popUpAd_Hide();
            HideAdmobBanner();
            hide_admob_int();
        }
        public void fbShare()
        {

        }
        void button_click_sound()
        {
            PlaySound.instance.PlayButtonSound();
        }



        /// <summary>
        /// Runs from InvokeRepeating and from bonus_fuel_granted. Fuel drains only after throttle
        /// use, while not paused, failed or complete, while HeliController.islanded_Success is
        /// true, and while neither fuel panel is open. Each drain lowers fuel_index and leaves only
        /// the fuel image at that index active.
        /// </summary>
        void changeFuelImage()
        {
            if (throtle_Slider.GetComponent<Slider>().value > 0 && !isConsumeFuel)
            {
                isConsumeFuel = true;

            }
            if (isConsumeFuel && !isPause && !isFailed && !isComplete && HeliController.islanded_Success  && !alert_fuel.activeInHierarchy && !fuel_Counter_bg.activeInHierarchy)
            {

                fuel_index--;

                foreach (GameObject go in fuel)
                {
                if (fuel_index >= 0)
                {
                    // The first time the gauge reaches 1 it is bumped back to 2 and the warning
                    // audio starts. close_fuel_bonus then clears end_fuel_once, but
                    // alert_fuel_once stays false, so the bump happens once per load.
                    if (fuel_index == 1 && alert_fuel_once && !end_fuel_once)
                    {
                        fuel_audio.mute = false;
                        fuel_index++;
                        end_fuel_once = true;
                        alert_fuel_once = false;
                        close_fuel_bonus();
                    }

                    if (!(alert_fuel.activeInHierarchy))
                    {
                        if (go == (fuel[fuel_index]))
                        {
                            go.SetActive(true);

                        }
                        else
                        {

                            go.SetActive(false);
                        }
                    }

                }
                    else
                    {
                        // Fuel is gone, so the warning is muted and fuel_end_force is broadcast
                        // down the player hierarchy. The call sits inside the loop, so it is sent
                        // once per fuel element on each qualifying tick.
                        fuel_audio.mute = true;
                        player.transform.BroadcastMessage("fuel_end_force", SendMessageOptions.DontRequireReceiver);
                    }

                }
            }
        }

        /// <summary>
        /// Passes the first bundle id to InappPurchases. The balance changes only when
        /// inap_player_Health_granted is called.
        /// </summary>
        public void Buy_player_Health()
        {
            InappPurchases.instance.Buy_healthBundle1(InappPurchases.buy_healthBundle1_Id);
        }
        public void Buy_player_Health2()
        {
            InappPurchases.instance.Buy_healthBundle2(InappPurchases.buy_healthBundle2_Id);
        }


        /// <summary>
        /// Replaces the stored balance with the bundle amount rather than adding to it. It then
        /// reloads this scene, so Start re-reads the balance and show_health retries the entry
        /// charge.
        /// </summary>
        public void inap_player_Health_granted()
        {
            PlayerPrefs.SetInt("health_Index", Store_Manager.healthBundle1_amount);

            index = PlayerPrefs.GetInt("health_Index");
            currentLevelNumber = Application.loadedLevel;
            Alert.SetActive(false);



            loading.SetActive(true);
            PlaySound.instance.PlaneSoundCheck();
            PlaySound.instance.flySoundCheck();
            GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(currentLevelNumber);
            HideAdmobBanner();
        }
        /// <summary>
        /// Same as inap_player_Health_granted but uses the second bundle amount.
        /// </summary>
        public void inap_player_Health_granted2()
        {
            PlayerPrefs.SetInt("health_Index", Store_Manager.healthBundle2_amount);

            index = PlayerPrefs.GetInt("health_Index");
            currentLevelNumber = Application.loadedLevel;
            Alert.SetActive(false);



            loading.SetActive(true);
            PlaySound.instance.PlaneSoundCheck();
            PlaySound.instance.flySoundCheck();
            GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(currentLevelNumber);
            HideAdmobBanner();
        }
        /// <summary>
        /// Starts the fuel purchase. The gauge is refilled only through bonus_fuel_granted.
        /// </summary>
        public void inapp_fuel()
        {
            button_click_sound();
            InappPurchases.instance.Buy_p_fuel(InappPurchases.buy_fuel_Id);

        }
        /// <summary>
        /// Sets the shared ad_bonus_health flag false, the opposite of Bonus_health. Start resets
        /// it to true.
        /// </summary>
        public void Bonus_fuel()
        {
            button_click_sound();

            ad_bonus_health = false;
        }

        /// <summary>
        /// Sets the gauge to fuel_val and refreshes it at once; a drain during that refresh shows
        /// fuel_val - 1. The refresh runs before alert_fuel is hidden, so while the alert is still
        /// active the guard in changeFuelImage skips it and the gauge updates on the next timed
        /// tick.
        /// </summary>
        public void bonus_fuel_granted(int fuel_val)
        {
            fuel_audio.mute = true;
            fuel_index = fuel_val;
            end_fuel_once = false;
            changeFuelImage();
            alert_fuel.SetActive(false);
            HideAdmobBanner();
        }

        /// <summary>
        /// Also called from changeFuelImage at the low-fuel point. It unmutes the warning, clears
        /// end_fuel_once, hides the fuel alert and schedules active_gameplay 2 seconds later.
        /// </summary>
        public void close_fuel_bonus()
        {
            fuel_audio.mute = false;
            end_fuel_once = false;
            Invoke("active_gameplay", 2f);
            alert_fuel.SetActive(false);

        }

       
    void active_gameplay() { }
}

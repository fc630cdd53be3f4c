/*
 * Runs a plane store and the life and coin balances shown in the menus, keeping all of them in
 * PlayerPrefs. Awake loads plane ownership flags and seeds default balances, Start builds the
 * first view and grants a time-based life bonus, and Update reloads the stored coin total every
 * frame so the coin labels and the cash field follow it. Browsing goes through the static
 * plane_number: the click, next and previous handlers change it, then plane_selection shows that
 * plane, its stats and its price or owned state. Plane purchases spend coins directly, while coin
 * and life bundles go to InappPurchases and are credited through Update_Cash and Update_Life.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Store_Manager : MonoBehaviour
{

    /// <summary>
    /// Amounts for the three coin bundles, the two life bundles and fuel, kept static so they can
    /// be read without a Store_Manager reference.
    /// </summary>
    public static int CoinBundle1_amount = 30000;
    public static int CoinBundle2_amount = 80000;
    public static int CoinBundle3_amount = 200000;
    public static int healthBundle1_amount = 40000;
    public static int healthBundle2_amount = 100000;
    public static int fuel_amount = 11;

    /// <summary>
    /// One model per plane, indexed by plane_number; Update reads index 6 and the other methods
    /// handle indices 0 to 6, so at least seven entries are expected.
    /// </summary>
    public GameObject[] players;
    /// <summary>
    /// Index of the plane currently shown. It is static, so it is shared by every instance, and
    /// Awake resets it to 0 on each load.
    /// </summary>
    public static int plane_number;
    /// <summary>
    /// Ownership flags for planes 1 to 6, loaded from the keys "plane_1" to "plane_6"; 1 means
    /// owned. Index 0 is never set, and plane 0 is treated as owned in plane_prices without
    /// checking it.
    /// </summary>
    private int[] owned_Plane = new int[7];

    public GameObject[] Accessories_slider;
    public GameObject[] Accessories_percent;

    public GameObject[] level_Accessories_percent;
    public GameObject level;
    public GameObject ad_life_dialogue;
    public GameObject store_dialogue;
    public GameObject select_to_level;

    public Text plane_Price;
    /// <summary>
    /// Price per plane index; buy_plane and plane_prices read indices 0 to 6.
    /// </summary>
    public int[] prices_Val;
    public GameObject owned;
    public GameObject price_container;
    public Text[] cash_Menu;
    /// <summary>
    /// Coin total in memory. Update overwrites it from "p_Cash" every frame, so every method that
    /// spends or adds coins writes the new total back to PlayerPrefs at once.
    /// </summary>
    private int cash;
    public GameObject alert_cash;
    public GameObject cash_not_enough;
    /// <summary>
    /// Life balance. The starting 10000 is only the default written to "health_Index" the first
    /// time; Awake replaces it with the stored value.
    /// </summary>
    private int health_val = 10000;
    public Text life_cash_menu;
    public Text life_cash_Store;
    public Text life_cash_Levels;
    public GameObject inapp_cash_dialogue;
    /// <summary>
    /// Last Store_Manager to run Awake; other code calls into the store through it.
    /// </summary>
    public static Store_Manager instance;

    public GameObject next;
    public GameObject previous;

    public GameObject BuyCompletePage;
    public GameObject NotGlodPage;

    /// <summary>
    /// lastTime is the moment the life bonus was last granted, persisted as text under "lastTime";
    /// thisTime and diffTime are scratch values for caluculate_Time_for_bonus.
    /// </summary>
    static DateTime thisTime;
    static DateTime lastTime;
    static TimeSpan diffTime;
    /// <summary>
    /// When ticked in the Inspector, Awake marks planes 1 to 4 as owned in PlayerPrefs before the
    /// flags are loaded.
    /// </summary>
    public bool buy_All_plane;
    /// <summary>
    /// Set by buy_Coins_From_View_add and cleared by Update_Cash and buy_life_From_View_add.
    /// </summary>
    public static bool coin_reward;

    public GameObject[] purchase_c_bundle2;
    public GameObject[] purchase_c_bundle3;

    /// <summary>
    /// Runs before Start, so the ownership flags, the default PlayerPrefs keys and health_val are
    /// ready when Start builds the UI.
    /// </summary>
    void Awake()
    {
        instance = this;
        plane_number = 0;
        // The flags are written before they are read back, so the array picks up the forced
        // ownership in the same pass.
        if (buy_All_plane)
        {
            PlayerPrefs.SetInt("plane_1", 1);
            PlayerPrefs.SetInt("plane_2", 1);
            PlayerPrefs.SetInt("plane_3", 1);
            PlayerPrefs.SetInt("plane_4", 1);
        }
        owned_Plane[1] = PlayerPrefs.GetInt("plane_1");
        owned_Plane[2] = PlayerPrefs.GetInt("plane_2");
        owned_Plane[3] = PlayerPrefs.GetInt("plane_3");
        owned_Plane[4] = PlayerPrefs.GetInt("plane_4");
        owned_Plane[5] = PlayerPrefs.GetInt("plane_5");
        owned_Plane[6] = PlayerPrefs.GetInt("plane_6");

        // Seeds the stored balances only on first run, so an existing save is never reset here.
        if (!PlayerPrefs.HasKey("health_Index"))
        {
            PlayerPrefs.SetInt("health_Index", health_val);
        }
        if (!PlayerPrefs.HasKey("p_Cash"))
        {
            PlayerPrefs.SetInt("p_Cash", 0);
        }
        if (PlayerPrefs.HasKey("health_Index"))
        {
            health_val = PlayerPrefs.GetInt("health_Index");
        }
        // On first run the bonus clock starts now. Start then reloads lastTime from this key, so a
        // first launch yields no bonus.
        if (!PlayerPrefs.HasKey("lastTime"))
        {
            thisTime = DateTime.Now;
            PlayerPrefs.SetString("lastTime", thisTime.ToString());
            lastTime = Convert.ToDateTime(PlayerPrefs.GetString("lastTime"));

        }
    }

    private void showAdmobBanner()
    {
    }

    void hideAdmobBanner()
    {
    }

    /// <summary>
    /// Grants life for time passed since lastTime. The total hours are multiplied by 60 and
    /// rounded, then floored to a whole number of 6-unit blocks. Example: 13 gives (13 - 1) / 6 = 2
    /// blocks and 20000 life; 4 gives 0 and nothing. A count above 3 is clamped to 3, so 40 gives 6
    /// and then 30000.
    /// </summary>
    void caluculate_Time_for_bonus()
    {

        thisTime = DateTime.Now;
        diffTime = thisTime - lastTime;
        double compared_hours = diffTime.TotalHours;
        // Rounding makes the value whole, so the block count below is always whole and the test
        // after it works as a non-zero check.
        compared_hours = (System.Math.Round(compared_hours * 60));

        double cal_Bonus = (compared_hours - (compared_hours % 6)) / 6;

        // lastTime only moves when a bonus is paid, so time that does not reach a full block still
        // counts toward the next call.
        if (cal_Bonus % 1 == 0 && cal_Bonus != 0)
        {
            lastTime = thisTime;
            PlayerPrefs.SetString("lastTime", lastTime.ToString());
            int bonus_val = Convert.ToInt32(cal_Bonus);
            // The clamp caps the reward at three blocks and raises any non-zero count below 1,
            // negative ones included, to 1.
            bonus_val = Mathf.Clamp(bonus_val, 1, 3);
            if (bonus_val <= 1)
            {
                bonus_val = 1;
            }
            Update_Life(10000 * bonus_val);
        }
    }

    /// <summary>
    /// Marks that the next coin credit comes from a rewarded view; Update_Cash clears the flag when
    /// it runs.
    /// </summary>
    public void buy_Coins_From_View_add()
    {
        click_sound();
        coin_reward = true;
     }

    /// <summary>
    /// The three coin bundle buttons only start the purchase through InappPurchases; no coins are
    /// added here.
    /// </summary>
    public void buy_CoinBundle1()
    {
        click_sound();
        InappPurchases.instance.Buy_CoinBundle1(InappPurchases.buy_CoinBundle1_Id);
    }
    public void buy_CoinBundle2()
    {
        click_sound();
        InappPurchases.instance.Buy_CoinBundle2(InappPurchases.buy_CoinBundle2_Id);
    }
    public void buy_CoinBundle3()
    {
        click_sound();
        InappPurchases.instance.Buy_CoinBundle3(InappPurchases.buy_CoinBundle3_Id);
    }

    /// <summary>
    /// Passing 0 to both updaters writes the current balances back to PlayerPrefs and refreshes the
    /// life labels.
    /// </summary>
    public void Update_CashAndLife()
    {
        Update_Cash(0);
        Update_Life(0);
    }

    /// <summary>
    /// Adds pass_coins, which may be negative, to the cash field and persists the sum. Because
    /// Update reloads cash from PlayerPrefs each frame, the saved value is the one that lasts. It
    /// also closes the in-app coin dialog.
    /// </summary>
    public void Update_Cash(int pass_coins)
    {
        coin_reward = false;
        cash = cash + pass_coins;
        PlayerPrefs.SetInt("p_Cash", cash);
        inapp_cash_dialogue.SetActive(false);
    }

    /// <summary>
    /// Adds bar_Number to the life balance, saves the sum, and mirrors it into the menu, store and
    /// level labels.
    /// </summary>
    public void Update_Life(int bar_Number)
    {
        health_val = health_val + bar_Number;
        PlayerPrefs.SetInt("health_Index", health_val);

        // A positive balance also closes the ad life dialog if it is open.
        if (health_val > 0)
        {
            life_cash_menu.text = "" + health_val;
            life_cash_Store.text = "" + health_val;
            life_cash_Levels.text = "" + health_val;
            if (ad_life_dialogue.activeInHierarchy)
            {
                ad_life_dialogue.SetActive(false);
            }
        }
        else
        {
            // A zero or negative balance is shown as 0 and kept as 0 in memory. The value already
            // saved is the unclamped sum.
            health_val = 0;
            life_cash_menu.text = "" + health_val;
            life_cash_Store.text = "" + health_val;
            life_cash_Levels.text = "" + health_val;

            if (!ad_life_dialogue.activeInHierarchy)
            {
            }

        }
    }
    /// <summary>
    /// The two life bundle buttons only start the purchase; the life is added by the
    /// reward_life_bundle methods.
    /// </summary>
    public void buy_life_bundle1_inapp()
    {
        click_sound();
        InappPurchases.instance.Buy_healthBundle1(InappPurchases.buy_healthBundle1_Id);
    }
    public void buy_life_bundle2_inapp()
    {
        click_sound();
        InappPurchases.instance.Buy_healthBundle2(InappPurchases.buy_healthBundle2_Id);
    }


    /// <summary>
    /// Credits the first life bundle (healthBundle1_amount, 40000) and closes the ad life dialog.
    /// </summary>
    public void reward_life_bundle1_inapp()
    {
        Update_Life(healthBundle1_amount);
        ad_life_dialogue.SetActive(false);
        hideAdmobBanner();
    }
    /// <summary>
    /// Credits the second life bundle (healthBundle2_amount, 100000) and closes the ad life dialog.
    /// </summary>
    public void reward_life_bundle2_inapp()
    {
        Update_Life(healthBundle2_amount);
        ad_life_dialogue.SetActive(false);
        hideAdmobBanner();
    }

    public void buy_life_From_View_add()
    {
        click_sound();
        coin_reward = false;
    }

    /// <summary>
    /// These three rewards add 10000, 50000 and 100000. They close the dialog through
    /// close_ad_life_dialogue, which also plays the click sound.
    /// </summary>
    public void reward_life()
    {
        Update_Life(10000);
        close_ad_life_dialogue();
        hideAdmobBanner();
    }

    public void reward_life_Bundle1()
    {
        Update_Life(50000);
        close_ad_life_dialogue();
        hideAdmobBanner();
    }

    public void reward_life_Bundle2()
    {
        Update_Life(100000);
        close_ad_life_dialogue();
        hideAdmobBanner();
    }

    public void close_ad_life_dialogue()
    {
        click_sound();
        ad_life_dialogue.SetActive(false);
        hideAdmobBanner();
    }

    public void Show_ad_life_dialogue()
    {
        click_sound();
    }

    /// <summary>
    /// Switches from the store to the level screen, copies the selected plane's stats to the level
    /// labels, and pre-selects a level button.
    /// </summary>
    public void select_level_dialogue()
    {
        click_sound();
        store_dialogue.SetActive(false);
        level.SetActive(true);
        instance.active_plane_acessaries();

        // Default active Level
        GameObject camObj = GameObject.Find("Main_Menu");
        // A new game pre-selects level 1. A continued game selects the button for
        // Game_Manager.current_Level_unlocked, but only for 2 to 6; 7 and any other value send
        // nothing.
        if (!Game_Manager.isLevel_Continue)
        {
            // DontRequireReceiver lets the broadcast pass without error when no object under
            // Main_Menu handles the message.
            camObj.transform.BroadcastMessage("level1_Button", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            switch (Game_Manager.current_Level_unlocked)
            {
                case 2:
                    camObj.transform.BroadcastMessage("level2_Button", SendMessageOptions.DontRequireReceiver);
                    break;
                case 3:
                    camObj.transform.BroadcastMessage("level3_Button", SendMessageOptions.DontRequireReceiver);
                    break;
                case 4:
                    camObj.transform.BroadcastMessage("level4_Button", SendMessageOptions.DontRequireReceiver);
                    break;
                case 5:
                    camObj.transform.BroadcastMessage("level5_Button", SendMessageOptions.DontRequireReceiver);
                    break;
                case 6:
                    camObj.transform.BroadcastMessage("level6_Button", SendMessageOptions.DontRequireReceiver);
                    break;
                case 7:
                    break;

            }
        }
        ExternalAndroidController.Inter.ObAd();
    }

    /// <summary>
    /// Runs after Awake, so health_val, the ownership flags and the "lastTime" key are already set.
    /// </summary>
    void Start()
    {

        // "AdStatus" equal to "true" shows the first variant of the second and third coin bundle
        // buttons; any other value, including a missing key, shows the second variant. inapp_cash
        // repeats this choice each time the dialog opens.
        if (PlayerPrefs.GetString("AdStatus") == "true")
        {
            purchase_c_bundle2[0].SetActive(true);
            purchase_c_bundle2[1].SetActive(false);
            purchase_c_bundle3[0].SetActive(true);
            purchase_c_bundle3[1].SetActive(false);
        }
        else
        {
            purchase_c_bundle2[0].SetActive(false);
            purchase_c_bundle2[1].SetActive(true);
            purchase_c_bundle3[0].SetActive(false);
            purchase_c_bundle3[1].SetActive(true);
        }
        if (PlayerPrefs.HasKey("lastTime"))
        {
            // Loads the bonus clock before caluculate_Time_for_bonus runs at the end of Start.
            lastTime = Convert.ToDateTime(PlayerPrefs.GetString("lastTime"));
        }
        // A balance below 10000 leaves the ad life dialog as it is; a negative stored value is
        // shown as 0.
        if (health_val >= 10000)
        {
            life_cash_menu.text = "" + health_val;
            life_cash_Store.text = "" + health_val;
            life_cash_Levels.text = "" + health_val;

            ad_life_dialogue.SetActive(false);

        }
        else
        {
            health_val = Mathf.Max(health_val, 0);
            life_cash_menu.text = "" + health_val;
            life_cash_Store.text = "" + health_val;
            life_cash_Levels.text = "" + health_val;
        }

        // Shows the plane at plane_number, which Awake set to 0, so previous is hidden because
        // there is nothing before it.
        plane_acessaries(plane_number);
        players[plane_number].SetActive(true);
        previous.SetActive(false);
        plane_prices(plane_number);
        // Start writes the cash field, which is still 0 before the first Update; Update then
        // replaces the labels with the stored total.
        cash_Menu[0].text = "" + cash;
        cash_Menu[1].text = "" + cash;
        cash_Menu[2].text = "" + cash;
        alert_cash.SetActive(false);
        caluculate_Time_for_bonus();
    }


    /// <summary>
    /// Polls PlayerPrefs every frame, so coins added anywhere that writes "p_Cash" show up without
    /// a direct call.
    /// </summary>
    void Update()
    {
        cash = PlayerPrefs.GetInt("p_Cash");
        // Within this class the three labels are always written together, so they all differ from
        // the stored total once it changes, and then all three are rewritten.
        if (cash_Menu[0].text != cash.ToString() && cash_Menu[1].text != cash.ToString() && cash_Menu[2].text != cash.ToString())
        {
            cash_Menu[0].text = "" + cash;
            cash_Menu[1].text = "" + cash;
            cash_Menu[2].text = "" + cash;
        }
        // Keeps the arrows consistent with the first and last plane, whichever path made that
        // plane active.
        if (players[0].activeInHierarchy)
        {
            previous.SetActive(false);
        }
        if (players[6].activeInHierarchy)
        {
            next.SetActive(false);
        }
    }

    public void active_plane_acessaries()
    {
        plane_acessaries_level(plane_number);
    }

    /// <summary>
    /// Buys the plane at plane_number with coins. Plane 0 needs no purchase.
    /// </summary>
    public void buy_plane()
    {
        click_sound();
        switch (plane_number)
        {
            case 0:
                break;
            case 1:
                // With enough coins the price is subtracted, the new total and the ownership flag
                // are saved, the UI switches to the owned state and the completion page opens.
                // Otherwise the alert shows for half a second and the not-enough page opens. Cases
                // 1 to 4 follow the same steps.
                if (cash >= prices_Val[1])
                {
                    cash = cash - prices_Val[1];
                    PlayerPrefs.SetInt("p_Cash", cash);
                    owned_Plane[1] = 1;
                    PlayerPrefs.SetInt("plane_1", owned_Plane[1]);
                    owned.SetActive(true);
                    if (Menu_Manager.isPlay) { select_to_level.SetActive(true); }
                    price_container.SetActive(false);
                    OpenBuyCompletePage();
                }
                else
                {
                    alert_cash.SetActive(true);
                    cash_not_enough.GetComponent<Text>().text = "现金不够！";
                    Invoke("disable_Alert", 0.5f);
                    OpenNotGlodPage();
                }
                break;
            case 2:
                if (cash >= prices_Val[2])
                {
                    cash = cash - prices_Val[2];
                    PlayerPrefs.SetInt("p_Cash", cash);
                    owned_Plane[2] = 1;
                    PlayerPrefs.SetInt("plane_2", owned_Plane[2]);
                    owned.SetActive(true);
                    if (Menu_Manager.isPlay) { select_to_level.SetActive(true); }
                    price_container.SetActive(false);
                    OpenBuyCompletePage();
                }
                else
                {
                    alert_cash.SetActive(true);
                    cash_not_enough.GetComponent<Text>().text = "现金不够 !";
                    Invoke("disable_Alert", 0.5f);
                    OpenNotGlodPage();
                }
                break;
            case 3:
                if (cash >= prices_Val[3])
                {
                    cash = cash - prices_Val[3];
                    PlayerPrefs.SetInt("p_Cash", cash);
                    owned_Plane[3] = 1;
                    PlayerPrefs.SetInt("plane_3", owned_Plane[3]);
                    owned.SetActive(true);
                    if (Menu_Manager.isPlay) { select_to_level.SetActive(true); }
                    price_container.SetActive(false);
                    OpenBuyCompletePage();
                }
                else
                {
                    alert_cash.SetActive(true);
                    cash_not_enough.GetComponent<Text>().text = "现金不够 !";
                    Invoke("disable_Alert", 0.5f);
                    OpenNotGlodPage();
                }
                break;
            case 4:
                if (cash >= prices_Val[4])
                {
                    cash = cash - prices_Val[4];
                    PlayerPrefs.SetInt("p_Cash", cash);
                    owned_Plane[4] = 1;
                    PlayerPrefs.SetInt("plane_4", owned_Plane[4]);
                    owned.SetActive(true);
                    if (Menu_Manager.isPlay) { select_to_level.SetActive(true); }
                    price_container.SetActive(false);
                    OpenBuyCompletePage();
                }
                else
                {
                    alert_cash.SetActive(true);
                    cash_not_enough.GetComponent<Text>().text = "现金不够！";
                    Invoke("disable_Alert", 0.5f);
                    OpenNotGlodPage();
                }
                break;
            case 5:
                // For planes 5 and 6, having enough coins only shows the alert with a different
                // text. No coins are taken and no ownership is saved.
                if (cash >= prices_Val[5])
                {
                    alert_cash.SetActive(true);
                    cash_not_enough.GetComponent<Text>().text = "敬请期待！";
                    Invoke("disable_Alert", 0.5f);

                }
                else
                {
                    alert_cash.SetActive(true);
                    cash_not_enough.GetComponent<Text>().text = "现金不够！";
                    Invoke("disable_Alert", 0.5f);
                    OpenNotGlodPage();
                }
                break;
            case 6:
                if (cash >= prices_Val[6])
                {
                    alert_cash.SetActive(true);
                    cash_not_enough.GetComponent<Text>().text = "敬请期待！";
                    Invoke("disable_Alert", 0.5f);

                }
                else
                {
                    alert_cash.SetActive(true);
                    // This branch leaves the alert text as disable_Alert last set it.
                    Invoke("disable_Alert", 0.5f);
                    OpenNotGlodPage();
                }
                break;


        }
    }

    void OpenBuyCompletePage()
    {
        BuyCompletePage.SetActive(true);
    }

    void OpenNotGlodPage()
    {
        NotGlodPage.SetActive(true);
    }

    /// <summary>
    /// Called by Invoke half a second after an alert. It hides the alert and puts back the default
    /// text, so the next alert starts from that text.
    /// </summary>
    void disable_Alert()
    {
        alert_cash.SetActive(false);
        cash_not_enough.GetComponent<Text>().text = "现金不够！";
    }

    /// <summary>
    /// Writes the four fixed stat values of a plane to the store sliders and their percent labels.
    /// plane_acessaries_level holds the same numbers for the level screen, so the two tables must
    /// be changed together. An index outside 0 to 6 leaves them unchanged.
    /// </summary>
    void plane_acessaries(int p_number)
    {
        switch (p_number)
        {
            case 0:
                Accessories_slider[0].GetComponent<Slider>().value = 50;
                Accessories_percent[0].GetComponent<Text>().text = "50 %";

                Accessories_slider[1].GetComponent<Slider>().value = 30;
                Accessories_percent[1].GetComponent<Text>().text = "30 %";

                Accessories_slider[2].GetComponent<Slider>().value = 40;
                Accessories_percent[2].GetComponent<Text>().text = "40 %";

                Accessories_slider[3].GetComponent<Slider>().value = 55;
                Accessories_percent[3].GetComponent<Text>().text = "55 %";

                break;
            case 1:
                Accessories_slider[0].GetComponent<Slider>().value = 60;
                Accessories_percent[0].GetComponent<Text>().text = "60 %";

                Accessories_slider[1].GetComponent<Slider>().value = 40;
                Accessories_percent[1].GetComponent<Text>().text = "40 %";

                Accessories_slider[2].GetComponent<Slider>().value = 60;
                Accessories_percent[2].GetComponent<Text>().text = "60 %";

                Accessories_slider[3].GetComponent<Slider>().value = 60;
                Accessories_percent[3].GetComponent<Text>().text = "60 %";
                break;
            case 2:
                Accessories_slider[0].GetComponent<Slider>().value = 65;
                Accessories_percent[0].GetComponent<Text>().text = "65 %";

                Accessories_slider[1].GetComponent<Slider>().value = 60;
                Accessories_percent[1].GetComponent<Text>().text = "60 %";

                Accessories_slider[2].GetComponent<Slider>().value = 70;
                Accessories_percent[2].GetComponent<Text>().text = "70 %";

                Accessories_slider[3].GetComponent<Slider>().value = 50;
                Accessories_percent[3].GetComponent<Text>().text = "50 %";
                break;
            case 3:
                Accessories_slider[0].GetComponent<Slider>().value = 80;
                Accessories_percent[0].GetComponent<Text>().text = "80 %";

                Accessories_slider[1].GetComponent<Slider>().value = 50;
                Accessories_percent[1].GetComponent<Text>().text = "50 %";

                Accessories_slider[2].GetComponent<Slider>().value = 80;
                Accessories_percent[2].GetComponent<Text>().text = "80 %";

                Accessories_slider[3].GetComponent<Slider>().value = 80;
                Accessories_percent[3].GetComponent<Text>().text = "80 %";
                break;
            case 4:
                Accessories_slider[0].GetComponent<Slider>().value = 85;
                Accessories_percent[0].GetComponent<Text>().text = "85 %";

                Accessories_slider[1].GetComponent<Slider>().value = 60;
                Accessories_percent[1].GetComponent<Text>().text = "60 %";

                Accessories_slider[2].GetComponent<Slider>().value = 80;
                Accessories_percent[2].GetComponent<Text>().text = "80 %";

                Accessories_slider[3].GetComponent<Slider>().value = 70;
                Accessories_percent[3].GetComponent<Text>().text = "70 %";
                break;
            case 5:
                Accessories_slider[0].GetComponent<Slider>().value = 90;
                Accessories_percent[0].GetComponent<Text>().text = "90 %";

                Accessories_slider[1].GetComponent<Slider>().value = 85;
                Accessories_percent[1].GetComponent<Text>().text = "85 %";

                Accessories_slider[2].GetComponent<Slider>().value = 90;
                Accessories_percent[2].GetComponent<Text>().text = "90 %";

                Accessories_slider[3].GetComponent<Slider>().value = 80;
                Accessories_percent[3].GetComponent<Text>().text = "80 %";
                break;
            case 6:
                Accessories_slider[0].GetComponent<Slider>().value = 100;
                Accessories_percent[0].GetComponent<Text>().text = "100 %";

                Accessories_slider[1].GetComponent<Slider>().value = 85;
                Accessories_percent[1].GetComponent<Text>().text = "85 %";

                Accessories_slider[2].GetComponent<Slider>().value = 95;
                Accessories_percent[2].GetComponent<Text>().text = "95 %";

                Accessories_slider[3].GetComponent<Slider>().value = 85;
                Accessories_percent[3].GetComponent<Text>().text = "85 %";
                break;
        }
    }


    public void plane_price_refresh()
    {
        plane_prices(plane_number);
    }

    /// <summary>
    /// Shows either the price panel or the owned panel for a plane index. The level-select button
    /// appears only for owned planes while Menu_Manager.isPlay is set.
    /// </summary>
    void plane_prices(int p_price)
    {
        switch (p_price)
        {
            // Plane 0 always counts as owned, whatever its flag says.
            case 0:
                plane_Price.text = "" + prices_Val[0];
                owned.SetActive(true);
                if (Menu_Manager.isPlay)
                {
                    select_to_level.SetActive(true);
                }
                else
                {
                    select_to_level.SetActive(false);
                }
                price_container.SetActive(false);

                break;
            case 1:
                if (owned_Plane[1] == 0)
                {
                    // The price label is only written for planes not yet owned, since owned planes
                    // hide the price container.
                    plane_Price.text = "" + prices_Val[1];
                    owned.SetActive(false);
                    select_to_level.SetActive(false);
                    price_container.SetActive(true);
                }
                else
                {//already bought
                    owned.SetActive(true);
                    if (Menu_Manager.isPlay) { select_to_level.SetActive(true); } else { select_to_level.SetActive(false); }
                    price_container.SetActive(false);
                }
                break;
            case 2:
                if (owned_Plane[2] == 0)
                {
                    plane_Price.text = "" + prices_Val[2];
                    owned.SetActive(false);
                    select_to_level.SetActive(false);
                    price_container.SetActive(true);
                }
                else
                {
                    owned.SetActive(true);
                    price_container.SetActive(false);
                    if (Menu_Manager.isPlay) { select_to_level.SetActive(true); } else { select_to_level.SetActive(false); }
                }
                break;
            case 3:
                if (owned_Plane[3] == 0)
                {
                    plane_Price.text = "" + prices_Val[3];
                    owned.SetActive(false);
                    select_to_level.SetActive(false);
                    price_container.SetActive(true);
                }
                else
                {
                    owned.SetActive(true);
                    price_container.SetActive(false);
                    if (Menu_Manager.isPlay) { select_to_level.SetActive(true); } else { select_to_level.SetActive(false); }
                }
                break;
            case 4:
                if (owned_Plane[4] == 0)
                {
                    plane_Price.text = "" + prices_Val[4];
                    owned.SetActive(false);
                    select_to_level.SetActive(false);
                    price_container.SetActive(true);
                }
                else
                {
                    owned.SetActive(true);
                    price_container.SetActive(false);
                    if (Menu_Manager.isPlay) { select_to_level.SetActive(true); } else { select_to_level.SetActive(false); }
                }
                break;
            case 5:
                if (owned_Plane[5] == 0)
                {
                    plane_Price.text = "" + prices_Val[5];
                    owned.SetActive(false);
                    select_to_level.SetActive(false);
                    price_container.SetActive(true);
                }
                else
                {
                    owned.SetActive(true);
                    price_container.SetActive(false);
                    if (Menu_Manager.isPlay) { select_to_level.SetActive(true); } else { select_to_level.SetActive(false); }
                }
                break;
            case 6:
                if (owned_Plane[6] == 0)
                {
                    plane_Price.text = "" + prices_Val[6];
                    owned.SetActive(false);
                    select_to_level.SetActive(false);
                    price_container.SetActive(true);
                }
                else
                {
                    owned.SetActive(true);
                    price_container.SetActive(false);
                    if (Menu_Manager.isPlay) { select_to_level.SetActive(true); } else { select_to_level.SetActive(false); }
                }
                break;
        }
    }

    /// <summary>
    /// When leaving the store, keeps the browsed plane only if it is owned. Otherwise it falls back
    /// to plane 0 and resets plane_number, so an unowned plane is never left selected. When plane 0
    /// is already selected nothing changes.
    /// </summary>
    public void enable_plane_OnBack()
    {
        switch (plane_number)
        {
            case 1:
                if (owned_Plane[1] == 1)
                {
                    players[1].SetActive(true);
                    deactive_players(1);
                }
                else
                {
                    deactive_players(0);
                    players[0].SetActive(true);
                    plane_number = 0;
                }
                break;
            case 2:
                if (owned_Plane[2] == 1)
                {
                    players[2].SetActive(true);
                    deactive_players(2);
                }
                else
                {
                    deactive_players(0);
                    players[0].SetActive(true);
                    plane_number = 0;
                }
                break;
            case 3:
                if (owned_Plane[3] == 1)
                {
                    players[3].SetActive(true);
                    deactive_players(3);
                }
                else
                {
                    deactive_players(0);
                    players[0].SetActive(true);
                    plane_number = 0;
                }
                break;
            case 4:
                if (owned_Plane[4] == 1)
                {
                    players[4].SetActive(true);
                    deactive_players(4);
                }
                else
                {
                    deactive_players(0);
                    players[0].SetActive(true);
                    plane_number = 0;
                }
                break;
            case 5:
                if (owned_Plane[5] == 1)
                {
                    players[5].SetActive(true);
                    deactive_players(5);
                }
                else
                {
                    deactive_players(0);
                    players[0].SetActive(true);
                    plane_number = 0;
                }
                break;
            case 6:
                if (owned_Plane[6] == 1)
                {
                    players[6].SetActive(true);
                    deactive_players(6);
                }
                else
                {
                    deactive_players(0);
                    players[0].SetActive(true);
                    plane_number = 0;
                }
                break;
        }
    }

    /// <summary>
    /// Common path for every way of changing plane: activate the model, refresh the price or owned
    /// state and the stats, then hide all other models. A plane_number outside 0 to 6 does nothing.
    /// </summary>
    void plane_selection()
    {
        switch (plane_number)
        {
            case 0:
                players[0].SetActive(true);
                plane_prices(0);
                plane_acessaries(0);
                deactive_players(0);
                break;
            case 1:
                players[1].SetActive(true);
                plane_prices(1);
                plane_acessaries(1);
                deactive_players(1);
                break;
            case 2:
                players[2].SetActive(true);
                plane_prices(2);
                plane_acessaries(2);
                deactive_players(2);
                break;
            case 3:
                players[3].SetActive(true);
                plane_prices(3);
                plane_acessaries(3);
                deactive_players(3);
                break;
            case 4:
                players[4].SetActive(true);
                plane_prices(4);
                plane_acessaries(4);
                deactive_players(4);
                break;
            case 5:
                players[5].SetActive(true);
                plane_prices(5);
                plane_acessaries(5);
                deactive_players(5);
                break;
            case 6:
                players[6].SetActive(true);
                plane_prices(6);
                plane_acessaries(6);
                deactive_players(6);
                break;
        }
    }

    /// <summary>
    /// Compares by reference, so an object listed at more than one index would be left active along
    /// with the chosen one.
    /// </summary>
    void deactive_players(int execpt_p_number)
    {
        foreach (GameObject go in players)
        {
            if (go != players[execpt_p_number])
            {
                go.SetActive(false);
            }
        }
    }


    /// <summary>
    /// The seven direct selection buttons set plane_number and reuse plane_selection.
    /// </summary>
    public void plane0_click()
    {
        click_sound();
        plane_number = 0;
        plane_selection();
    }
    public void plane1_click()
    {
        click_sound();
        plane_number = 1;
        plane_selection();
    }
    public void plane2_click()
    {
        click_sound();
        plane_number = 2;
        plane_selection();
    }
    public void plane3_click()
    {
        click_sound();
        plane_number = 3;
        plane_selection();
    }
    public void plane4_click()
    {
        click_sound();
        plane_number = 4;
        plane_selection();
    }
    public void plane5_click()
    {
        click_sound();
        plane_number = 5;
        plane_selection();
    }
    public void plane6_click()
    {
        click_sound();
        plane_number = 6;
        plane_selection();
    }

    /// <summary>
    /// Redoes the "AdStatus" button variant choice each time the coin dialog opens, so a status
    /// change after Start is shown.
    /// </summary>
    public void inapp_cash()
    {
        click_sound();

        if (PlayerPrefs.GetString("AdStatus") == "true")
        {
            purchase_c_bundle2[0].SetActive(true);
            purchase_c_bundle2[1].SetActive(false);
            purchase_c_bundle3[0].SetActive(true);
            purchase_c_bundle3[1].SetActive(false);
        }
        else
        {
            purchase_c_bundle2[0].SetActive(false);
            purchase_c_bundle2[1].SetActive(true);
            purchase_c_bundle3[0].SetActive(false);
            purchase_c_bundle3[1].SetActive(true);
        }
        inapp_cash_dialogue.SetActive(true);
    }
    public void close_inapp_dialogue()
    {
        click_sound();
        inapp_cash_dialogue.SetActive(false);
    }

    public void close_Purchase_life_dialogue()
    {
        click_sound();
        ad_life_dialogue.SetActive(false);
    }

    /// <summary>
    /// Level-screen copy of the stats in plane_acessaries, text only, for the plane chosen when
    /// select_level_dialogue runs.
    /// </summary>
    void plane_acessaries_level(int p_number)
    {
        switch (p_number)
        {
            case 0:  //50 30 40 55
                level_Accessories_percent[0].GetComponent<Text>().text = "50 %";
                level_Accessories_percent[1].GetComponent<Text>().text = "30 %";
                level_Accessories_percent[2].GetComponent<Text>().text = "40 %";
                level_Accessories_percent[3].GetComponent<Text>().text = "55 %";
                break;
            case 1: //60 40 60 60
                level_Accessories_percent[0].GetComponent<Text>().text = "60 %";
                level_Accessories_percent[1].GetComponent<Text>().text = "40 %";
                level_Accessories_percent[2].GetComponent<Text>().text = "60 %";
                level_Accessories_percent[3].GetComponent<Text>().text = "60 %";
                break;
            case 2: //65 60 70 50 
                level_Accessories_percent[0].GetComponent<Text>().text = "65 %";
                level_Accessories_percent[1].GetComponent<Text>().text = "60 %";
                level_Accessories_percent[2].GetComponent<Text>().text = "70 %";
                level_Accessories_percent[3].GetComponent<Text>().text = "50 %";
                break;
            case 3: //80 50 80 80
                level_Accessories_percent[0].GetComponent<Text>().text = "80 %";
                level_Accessories_percent[1].GetComponent<Text>().text = "50 %";
                level_Accessories_percent[2].GetComponent<Text>().text = "80 %";
                level_Accessories_percent[3].GetComponent<Text>().text = "80 %";
                break;
            case 4:  // 85 60 80 70 
                level_Accessories_percent[0].GetComponent<Text>().text = "85 %";
                level_Accessories_percent[1].GetComponent<Text>().text = "60 %";
                level_Accessories_percent[2].GetComponent<Text>().text = "80 %";
                level_Accessories_percent[3].GetComponent<Text>().text = "70 %";
                break;
            case 5: //90 85 90 80
                level_Accessories_percent[0].GetComponent<Text>().text = "90 %";
                level_Accessories_percent[1].GetComponent<Text>().text = "85 %";
                level_Accessories_percent[2].GetComponent<Text>().text = "90 %";
                level_Accessories_percent[3].GetComponent<Text>().text = "80 %";
                break;
            case 6: //100 85 95 85
                level_Accessories_percent[0].GetComponent<Text>().text = "100 %";
                level_Accessories_percent[1].GetComponent<Text>().text = "85 %";
                level_Accessories_percent[2].GetComponent<Text>().text = "95 %";
                level_Accessories_percent[3].GetComponent<Text>().text = "85 %";
                break;
        }
    }

    /// <summary>
    /// Moves one plane forward with no bounds check; hiding next at the last plane keeps
    /// plane_number in range. Example with seven planes: from 5 the test 5 &gt;= 7 - 2 passes, next
    /// is hidden, and plane 6 is shown.
    /// </summary>
    public void Next_player()
    {
        players[plane_number].SetActive(false);
        if (plane_number >= players.Length - 2)
        {
            next.SetActive(false);
            previous.SetActive(true);

        }
        else
        {
            next.SetActive(true);
            previous.SetActive(true);

        }
        plane_number = plane_number + 1;
        players[plane_number].SetActive(true);
        plane_selection();
        click_sound();
        // Each step forward also calls ExternalAndroidController.Inter.ObAd, as
        // select_level_dialogue does.
        ExternalAndroidController.Inter.ObAd();
    }
    /// <summary>
    /// Moves one plane back. From 1 the previous arrow is hidden before stepping to 0, so the index
    /// cannot go below zero through the buttons.
    /// </summary>
    public void Previous_player()
    {
        players[plane_number].SetActive(false);
        if (plane_number <= 1)
        {
            previous.SetActive(false);
            next.SetActive(true);
        }
        else
        {
            previous.SetActive(true);
            next.SetActive(true);

        }
        plane_number = plane_number - 1;
        players[plane_number].SetActive(true);
        plane_selection();
        click_sound();
        ExternalAndroidController.Inter.ObAd();
    }

    /// <summary>
    /// Every button handler in this class plays its sound through this, so PlaySound.instance must
    /// exist first.
    /// </summary>
    void click_sound()
    {
        PlaySound.instance.PlayButtonSound();
    }
}

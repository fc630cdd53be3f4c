/*
 * Runs in-app purchases through the OpenIAB events. A purchase made as a player is answered as
 * unpaid, so grants are checked by calling Paid, which raises purchaseSucceededEvent and then runs
 * one frame. The tests start from 0 cash and 10000 life.
 */
using UnityEngine;
using Xunit;

/// <summary>In-app purchases through the billing stand-in, which answers unpaid; Paid() is the test's own answer.</summary>
public class PurchaseTests : Play
{
    [Fact]
    public void PurchaseAsAPlayerReachesTheFailedHandlerAndGrantsNothing()
    {
        ToMenu();
        Assert.Contains("billingSupportedEvent", Output);
        Do("send Store_Manager buy_CoinBundle1", "wait 0.1");
        // The failed handler runs and the inventory is queried again, and cash stays at 0.
        Assert.Contains("purchaseFailedEvent: Purchase of buy_coin_1 was not paid", Output);
        Assert.Contains("queryInventorySucceededEvent", Output);
        Assert.Equal(0, Pref("p_Cash"));
    }

    [Fact]
    public void PaidCoinBundleAddsItsCash()
    {
        ToMenu();
        Do("send Store_Manager buy_CoinBundle1");
        Paid();
        Assert.Equal(30000, Pref("p_Cash"));
    }

    [Fact]
    public void SecondCoinBundleAlsoTurnsAdsOff()
    {
        ToMenu();
        PlayerPrefs.SetString("AdStatus", "true");
        Do("send Store_Manager buy_CoinBundle2");
        Paid();
        // Bundle 2 adds 80000 and saves AdStatus as "false".
        Assert.Equal((80000, "false"), (Pref("p_Cash"), PlayerPrefs.GetString("AdStatus")));
    }

    [Fact]
    public void LifeBundleInTheMenuAddsThroughTheStore()
    {
        ToMenu();
        Do("send Store_Manager buy_life_bundle1_inapp");
        Paid();
        // Life bundle 1 raises life from 10000 to 50000 and updates the menu label.
        Assert.Equal((50000, "50000"), (Pref("health_Index"), Text("life_cash_menu")));
    }

    [Fact]
    public void SecondLifeBundleInAMissionSetsItsOwnAmountAndReloads()
    {
        ToLevel(3);
        Do("send Game_Manager Buy_player_Health2");
        Paid();
        // Inside a mission, bundle 2 sets life to 100000 and shows the loading bar; the reload
        // into scene 4 does not charge it.
        Assert.Equal((100000, true), (Pref("health_Index"), On("LoadingBar")));
        Do("wait 3");
        Assert.Equal((4, 100000), (Scene, Pref("health_Index")));
    }

    [Fact]
    public void FuelRefillsTheGauge()
    {
        ToLevel(1);
        Get<UnityEngine.UI.Slider>("throtle_Slider").value = 0.5f;
        HeliController.islanded_Success = true;
        // 16 seconds of burning at 0.5 throttle leave the gauge at fuel8, and a refill brings it
        // back to fuel10.
        Do("wait 16");
        Assert.True(On("fuel8"));
        Do("send Game_Manager inapp_fuel");
        Paid();
        Assert.Equal((true, false), (On("fuel10"), On("fuel8")));
    }

    [Fact]
    public void TestIdGrantsByPurchaseNumber()
    {
        ToMenu();
        // With is_testId set, the request uses android.test.purchased, and the grant still follows
        // bundle 3: 200000 cash.
        Get<InappPurchases>("InappPurchases").is_testId = true;
        Do("send Store_Manager buy_CoinBundle3");
        Assert.Contains("Purchase of android.test.purchased", Output);
        Paid();
        Assert.Equal(200000, Pref("p_Cash"));
    }
}

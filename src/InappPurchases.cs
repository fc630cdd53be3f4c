/*
 * Runs in-app purchases through OpenIAB and credits what was bought. Start sets up billing and the
 * static instance, and OnEnable/OnDisable attach and detach the store callbacks. A Buy_ method
 * passes a product id, or the test id in test mode, to Purchase, which records it in Pid. On
 * success the handler grants the goods matching Pid, or matching purchase_no in test mode, then
 * asks for the inventory. When the inventory arrives, the purchase named by Pid is consumed.
 * Failed purchases, inventory queries and consumes all ask for the inventory again.
 */
using System.Collections.Generic;
using UnityEngine;
using OnePF;



public class InappPurchases : MonoBehaviour
{

    /// <summary>
    /// Product ids passed to the Buy_ methods; purchaseSucceededEvent matches string literals with
    /// these same values, not the fields, so changing a field here also needs the matching literal
    /// changed there.
    /// </summary>
    public static string buy_CoinBundle1_Id = "buy_coin_1";
    public static string buy_CoinBundle2_Id = "buy_coin_2";
    public static string buy_CoinBundle3_Id = "buy_coin_3";
    public static string buy_healthBundle1_Id = "buy_cash_1";
    public static string buy_healthBundle2_Id = "buy_cash_2";
    public static string buy_fuel_Id = "buy_fuel";
    
    /// <summary>
    /// The only id that query asks the store about.
    /// </summary>
    private const string SKU = "sku";
    
    

    /// <summary>
    /// When set, every Buy_ method buys testId instead of its argument, and Start turns purchase
    /// verification off.
    /// </summary>
    public bool is_testId;
    private string testId = "android.test.purchased";
    
    /// <summary>
    /// Last id handed to Purchase; read by purchaseSucceededEvent to pick the reward and by
    /// queryInventorySucceededEvent to pick what to consume.
    /// </summary>
    private string Pid;
    public string PublicKey;
    
    /// <summary>
    /// Latest non-null inventory from the store; Consume does nothing until one has arrived.
    /// </summary>
    private Inventory _inventory;
    
    /// <summary>
    /// Set only in Start, so it is null before this component's Start has run.
    /// </summary>
    public static InappPurchases instance;
    
    /// <summary>
    /// In test mode, records which product a testId purchase stands for (1 to 6); set back to 0
    /// after each successful purchase.
    /// </summary>
    private int purchase_no;
    
    void OnEnable()
    {
        // Handlers are added here and removed in OnDisable, so a disabled component gets no
        // billing callbacks.
        OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    void OnDisable()
    {
        OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

    // Use this for initialization
    void Start()
    {
        // The store is set up once here; Purchase and query called before this finishes go to an
        // uninitialised OpenIAB.
        instance = this;
        purchase_no = 0;
        
        
        OpenIAB.init(
        new Options()
        {
            checkInventoryTimeoutMs = 20000,
            discoveryTimeoutMs = 10000,
            checkInventory = false,
            verifyMode = is_testId ? OptionsVerifyMode.VERIFY_SKIP : OptionsVerifyMode.VERIFY_EVERYTHING,
            storeKeys = new Dictionary<string, string>
            {
                { OpenIAB_Android.STORE_GOOGLE, PublicKey }
            },
            storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT
        }
    );
        
    }

    

    /// <summary>
    /// Each Buy_ method follows this pattern: in test mode it buys testId and sets purchase_no to
    /// its own number, otherwise it buys purchase_id with purchase_no 0.
    /// </summary>
    public void Buy_CoinBundle1(string purchase_id)
    {
       if(is_testId)
       {
       		// purchase_no variable is for debugging
        purchase_no = 1;
        Purchase(testId);
           
       }
        
       else{
       
       		// purchase_no variable is for debugging
	        purchase_no = 0;          
        	Purchase(purchase_id);
        }
       
    }

    public void Buy_CoinBundle2(string purchase_id)
    {

        
        if(is_testId)
       {
       	// purchase_no variable is for debugging
            purchase_no = 2;
           Purchase(testId);
        }
        
       else{
        
		    // purchase_no variable is for debugging
	        purchase_no = 0;
            Purchase(purchase_id);
       }
       

    }
    
    public void Buy_CoinBundle3(string purchase_id)
    {

        
        if(is_testId)
       {
       
       	// purchase_no variable is for debugging
	        purchase_no = 3;
            Purchase(testId);
        
       }
       
       else{
       
		    // purchase_no variable is for debugging
	        purchase_no = 0;
            Purchase(purchase_id);
       }
       

    }
    
    public void Buy_healthBundle1(string purchase_id)
    {
        if(is_testId)
       {
       
       		// purchase_no variable is for debugging
	        purchase_no = 4;
            Purchase(testId);
       }
       
       else{
       
       		// purchase_no variable is for debugging
	        purchase_no = 0;
            Purchase(purchase_id);
       }
       
    }

    public void Buy_healthBundle2(string purchase_id)
    {
           
        if(is_testId)
       {
       		// purchase_no variable is for debugging
	        purchase_no = 5;
            Purchase(testId);
       }
       
       else
       {
       
	        // purchase_no variable is for debugging
	        purchase_no = 0;
	        Purchase(purchase_id);
	   }
        
    }
    
        
    /// <summary>
    /// In test mode this sets purchase_no to 6, which the success handler maps to grant_fuel.
    /// </summary>
    public void Buy_p_fuel(string purchase_id)
    {

        if(is_testId)
        {
                
            purchase_no = 6;
            Purchase(testId);
        }
        
        else
        {
            // purchase_no variable is for debugging
            purchase_no = 0;
            Purchase(purchase_id);
        }
        
    }


    /// <summary>
    /// Starts a store purchase with an empty payload and records the id in Pid for the callbacks.
    /// </summary>
    public void Purchase(string sku)
    {
       
        
        
        OpenIAB.purchaseProduct(sku, string.Empty);

        Pid = sku;

    }

    /// <summary>
    /// Consumes the purchase only if the held inventory lists it, so a missing inventory or an
    /// unowned id is silently skipped.
    /// </summary>
    public void Consume(string sku)
    {
       
       
        if (_inventory != null && _inventory.HasPurchase(sku))
        
            OpenIAB.consumeProduct(_inventory.GetPurchase(sku));
            
     

    }
    
    private void billingSupportedEvent()
    {
        Debug.Log("billingSupportedEvent");
    }
    
    private void billingNotSupportedEvent(string error)
    {
        Debug.Log("billingNotSupportedEvent: " + error);
    }
    
    private void queryInventorySucceededEvent(Inventory inventory)
    {
        Debug.Log("queryInventorySucceededEvent: " + inventory);

        // A null inventory keeps the previously stored one rather than clearing it.
        if (inventory != null)
        {
            _inventory = inventory;
        }
        
        // This is where a bought product gets consumed: purchaseSucceededEvent calls query, and
        // its result lands here.
        Consume(Pid);

    }
    
    private void queryInventoryFailedEvent(string error)
    {
        Debug.Log("queryInventoryFailedEvent: " + error);
        // A failed query simply asks again, with no delay or count.
        query();
    }




    private void purchaseSucceededEvent(Purchase purchase)
    {
        // The reward follows Pid, the id this component asked for, not the purchase object the
        // store passed in.
        if(Pid == "buy_coin_1")
        {
            grant_CoinBundle1();
        }
        
        else if(Pid == "buy_coin_2")
        {
            grant_CoinBundle2();
        }
        
        else if(Pid == "buy_coin_3")
        {
            grant_CoinBundle3();
        }
        
        else if(Pid == "buy_cash_1")
        {
            grant_healthBundle1();
        }
        
        else if(Pid == "buy_cash_2")
        {
            grant_healthBundle2();
        }
        
        
        else if(Pid == "buy_fuel")
        {
            grant_fuel();
        }
        
        // testing
        
        else if(Pid == testId)
        {
            
            // Maps purchase_no to a reward; a value of 0 or anything outside 1 to 6 grants
            // nothing.
            switch(purchase_no)
            {
                
                case 1:
                grant_CoinBundle1();  
                break;
                
                case 2:
                grant_CoinBundle2();
                break;
                
                case 3:
                grant_CoinBundle3();
                break;
                
                case 4:
                grant_healthBundle1();
                break;
                
                case 5:
                grant_healthBundle2();
                break;

                case 6:
                grant_fuel();
                break;
                
            }
            
        }
        

        // Asks for the inventory so that queryInventorySucceededEvent can consume the product just
        // granted.
        query();
        

        purchase_no = 0;
    }
    
    void grant_CoinBundle1()
    {
        // Adds the bundle amount to the stored total; for example 100 saved plus an amount of 500
        // gives 600 under "p_Cash".
        int coins = PlayerPrefs.GetInt("p_Cash");
        coins = coins + Store_Manager.CoinBundle1_amount;
        
        PlayerPrefs.SetInt("p_Cash", coins);
    }
    
    void grant_CoinBundle2()
    {
        int coins = PlayerPrefs.GetInt("p_Cash");
        coins = coins + Store_Manager.CoinBundle2_amount;
        
        PlayerPrefs.SetInt("p_Cash", coins);
        // Bundles 2 and 3 also store "AdStatus" as "false"; bundle 1 does not.
        PlayerPrefs.SetString("AdStatus", "false");
    }
    
    void grant_CoinBundle3()
    {
        int coins = PlayerPrefs.GetInt("p_Cash");
        coins = coins + Store_Manager.CoinBundle3_amount;
        
        PlayerPrefs.SetInt("p_Cash", coins);
        PlayerPrefs.SetString("AdStatus", "false");
    }
    
    void grant_healthBundle1()
    {
        // On scene index 1 the life reward goes through Store_Manager; in every other scene it
        // goes through Game_Manager.
        if(Application.loadedLevel == 1)
        {
            
            Store_Manager.instance.reward_life_bundle1_inapp();
        }
        
        else{
            
            
            
            
            Game_Manager.instance.inap_player_Health_granted();
            
        }
        
    }
    
    void grant_healthBundle2()
    {
        
        if(Application.loadedLevel == 1)
        {
            Store_Manager.instance.reward_life_bundle2_inapp();
        }
        
        else
        {
            Game_Manager.instance.inap_player_Health_granted2();
        }

    }
    
    void grant_fuel()
    {
        
        // Unlike the health bundles, fuel always goes through Game_Manager, whatever the loaded
        // scene.
        Game_Manager.instance.bonus_fuel_granted(Store_Manager.fuel_amount);
        
    }

    private void purchaseFailedEvent(int errorCode, string errorMessage)
    {
        Debug.Log("purchaseFailedEvent: " + errorMessage);
        // Requests the inventory again, which also makes queryInventorySucceededEvent try to
        // consume whatever Pid names.
        query();
    }

    private void consumePurchaseSucceededEvent(Purchase purchase)
    {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);
    }
    
    private void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("consumePurchaseFailedEvent: " + error);
        // After a failed consume, the new query retries consuming Pid when its result comes back.
        query();
    }
    
    public void query()
    {
        OpenIAB.queryInventory(new string[]{SKU});
    }


}

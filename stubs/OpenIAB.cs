/*
 * Stand-in for the OpenIAB billing plug-in (namespace OnePF), used by InappPurchases: a billing
 * service, not rebuilt. It answers on the next frame, as a store does, and always unpaid: init reports billing supported, every purchase fails,
 * and the inventory is always empty. It has no paid mode.
 */
using System;
using System.Collections.Generic;

namespace OnePF
{
    public enum OptionsVerifyMode { VERIFY_EVERYTHING, VERIFY_SKIP }
    public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

    public class Options
    {
        public int checkInventoryTimeoutMs, discoveryTimeoutMs;
        public bool checkInventory;
        public OptionsVerifyMode verifyMode;
        public Dictionary<string, string> storeKeys;
        public SearchStrategy storeSearchStrategy;
    }

    public static class OpenIAB_Android { public const string STORE_GOOGLE = "com.google.play"; }

    public class Purchase
    {
        public string Sku;
        public override string ToString() { return "Purchase " + Sku; }
    }

    public class Inventory
    {
        readonly Dictionary<string, Purchase> purchases = new Dictionary<string, Purchase>();
        public bool HasPurchase(string sku) { return purchases.ContainsKey(sku); }
        public Purchase GetPurchase(string sku) { return purchases[sku]; }
        public override string ToString() { return "Inventory of " + purchases.Count + " purchases"; }
    }

    public static class OpenIAB
    {
        public static void init(Options options) { OpenIABEventManager.Answer("init", null); }
        public static void purchaseProduct(string sku, string developerPayload) { OpenIABEventManager.Answer("purchase", sku); }
        public static void consumeProduct(Purchase purchase) { OpenIABEventManager.Answer("consume", purchase.Sku); }
        public static void queryInventory(string[] skus) { OpenIABEventManager.Answer("query", null); }
    }

    public static class OpenIABEventManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<Inventory> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<Purchase> purchaseSucceededEvent;
        public static event Action<int, string> purchaseFailedEvent;
        public static event Action<Purchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;

        /// <summary>The store's answer to a call, always the unpaid one, on the next frame.</summary>
        internal static void Answer(string call, string sku)
        {
            UnityEngine.Engine.Later(() => Deliver(call, sku));
        }

        static void Deliver(string call, string sku)
        {
            switch (call)
            {
                case "init": billingSupportedEvent?.Invoke(); break;
                case "purchase": purchaseFailedEvent?.Invoke(6, "Purchase of " + sku + " was not paid"); break;
                case "consume": consumePurchaseFailedEvent?.Invoke("Nothing to consume: " + sku); break;
                default: queryInventorySucceededEvent?.Invoke(new Inventory()); break;
            }
        }
    }
}

// Stand-in for the Soomla store plug-in (Soomla.Store). There is no market here: the store keeps
// the goods it is initialised with and answers every purchase unpaid (cancelled, nothing granted).
// Only a test's own call sets StoreInventory.Paid, and then BuyItem grants the good.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
    public static class SoomlaUtils
    {
        public static void LogError(string tag, string message) => UnityEngine.Debug.LogError(tag + ": " + message);
    }

    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public class MarketItem
    {
        /// <summary>
        /// Only CONSUMABLE exists here; Soomla's enum also has NONCONSUMABLE and SUBSCRIPTION.
        /// </summary>
        public enum Consumable { CONSUMABLE = 1 }
        /// <summary>
        /// The arguments are discarded, while Soomla's MarketItem keeps the product id, consumable
        /// kind and price.
        /// </summary>
        public MarketItem(string productId, Consumable consumable, double price) { }
    }

    public class PurchaseWithMarket
    {
        public PurchaseWithMarket(MarketItem marketItem) { }
        public PurchaseWithMarket(string productId, double price) { }
    }

    public class PurchasableVirtualItem
    {
        public readonly string ID;
        protected PurchasableVirtualItem(string id) { ID = id; }
    }

    public class VirtualGood : PurchasableVirtualItem
    {
        /// <summary>
        /// Only the item id is kept; Soomla's VirtualGood also keeps the name, description and
        /// purchase type.
        /// </summary>
        protected VirtualGood(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(itemId) { }
    }

    public class SingleUseVG : VirtualGood
    {
        public SingleUseVG(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    public class EquippableVG : LifetimeVG
    {
        EquippableVG() : base(null, null, null, null) { }
    }

    public class UpgradeVG : LifetimeVG
    {
        UpgradeVG() : base(null, null, null, null) { }
    }

    public class VirtualCurrency { }
    public class VirtualCurrencyPack { }
    public class VirtualCategory { }

    public static class StoreEvents
    {
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
        public static Action<PurchasableVirtualItem> OnMarketRefund;
        public static Action<PurchasableVirtualItem, string> OnItemPurchased;
        public static Action<EquippableVG> OnGoodEquipped;
        public static Action<EquippableVG> OnGoodUnEquipped;
        public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade;
        public static Action OnBillingSupported;
        public static Action OnBillingNotSupported;
        public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
        public static Action<PurchasableVirtualItem> OnItemPurchaseStarted;
        public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
        public static Action<VirtualGood, int, int> OnGoodBalanceChanged;
        public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
        public static Action OnRestoreTransactionsStarted;
        public static Action<bool> OnRestoreTransactionsFinished;
        public static Action OnSoomlaStoreInitialized;
        public static Action OnIabServiceStarted;
        public static Action OnIabServiceStopped;
    }

    public static class SoomlaStore
    {
        internal static readonly Dictionary<string, VirtualGood> goods = new Dictionary<string, VirtualGood>();

        public static void Initialize(IStoreAssets storeAssets)
        {
            goods.Clear();
            foreach (VirtualGood good in storeAssets.GetGoods()) goods[good.ID] = good;
            StoreEvents.OnSoomlaStoreInitialized?.Invoke();
        }
    }

    public static class StoreInventory
    {
        /// <summary>Whether the market takes payment. Never set by the game or its start; a test
        /// alone switches it on.</summary>
        public static bool Paid;

        public static void BuyItem(string itemId)
        {
            if (!SoomlaStore.goods.TryGetValue(itemId, out VirtualGood good))
            {
                SoomlaUtils.LogError("SOOMLA StoreInventory", "Couldn't find a purchasable item with itemId: " + itemId);
                return;
            }
            StoreEvents.OnMarketPurchaseStarted?.Invoke(good);
            if (!Paid)
            {
                UnityEngine.Debug.Log("Store: purchase of " + itemId + " cancelled (no payment)");
                StoreEvents.OnMarketPurchaseCancelled?.Invoke(good);
                return;
            }
            // The payload is empty and the extra-info dictionary is new and empty, where Soomla
            // passes what the market returned.
            StoreEvents.OnMarketPurchase?.Invoke(good, "", new Dictionary<string, string>());
            StoreEvents.OnItemPurchased?.Invoke(good, "");
        }
    }
}

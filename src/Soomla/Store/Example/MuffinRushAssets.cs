namespace Soomla.Store.Example {
	/// <summary>
	/// This class defines our game's economy, which contains virtual goods,
	/// virtual currencies.
	/// </summary>
	public class MuffinRushAssets : IStoreAssets {
		
		public int GetVersion() {
			return 0;
		}
		
		public VirtualCurrency[] GetCurrencies() {
			return new VirtualCurrency[]{};
		}

		public VirtualGood[] GetGoods() {
			// Every good sold must be listed here. Item IDs also serve as market product IDs, so
			// they must match the products set up in the market.
			return new VirtualGood[] {NO_ADS_LTVG, Guide,INFINITIVE_LEVEL,LIFETIME,S_S_S};
		}
		
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			return new VirtualCurrencyPack[]{};
		}
		
		public VirtualCategory[] GetCategories() {
			return new VirtualCategory[]{};
		}

		/// <summary>
		/// Single-use good: each purchase adds one to its balance instead of granting it once.
		/// 35000 is the market price given for it.
		/// </summary>
		public static VirtualGood Guide = new SingleUseVG(
			"Solve", "Level Gudie", TUFF,
			// MarketItem
			new PurchaseWithMarket(new MarketItem(TUFF, MarketItem.Consumable.CONSUMABLE, 35000))
		);
		
		
		/// <summary>
		/// Lifetime good: owned permanently after one purchase. The 10 passed to PurchaseWithMarket
		/// is its price.
		/// </summary>
		public static VirtualGood NO_ADS_LTVG = new LifetimeVG (
			// NAME
			"No Ads",                         	
			// DESCRIPTION
			"No More Ads!",                         	
			// ITEM ID
			NO_ADS_LIFETIME_PRODUCT_ID,                         	
			// PURCHASE TYPE (PurchaseWithMarket with a reference to a MarketItem)
			new PurchaseWithMarket(NO_ADS_LIFETIME_PRODUCT_ID, 10)
		);
        public static VirtualGood S_S_S = new LifetimeVG(
            // NAME
            "No Ads",
            // DESCRIPTION
            "No More Ads!",
            // ITEM ID
            SSS,
            // PURCHASE TYPE (PurchaseWithMarket with a reference to a MarketItem)
            new PurchaseWithMarket(SSS, 10)
        );
        public static VirtualGood INFINITIVE_LEVEL = new LifetimeVG(
            // NAME
            "Infinitive level",
            // DESCRIPTION
            "Buy Infinitive Level",
            // ITEM ID
            BUY_INFINITIVE_LEVEL,
            // PURCHASE TYPE (PurchaseWithMarket with a reference to a MarketItem)
            new PurchaseWithMarket(BUY_INFINITIVE_LEVEL, 10)
        );
        public static VirtualGood LIFETIME = new LifetimeVG(
            // NAME
            BUY_LIFETIME,
            // DESCRIPTION
            BUY_LIFETIME,
            // ITEM ID
            BUY_LIFETIME,
            // PURCHASE TYPE (PurchaseWithMarket with a reference to a MarketItem)
            new PurchaseWithMarket(BUY_LIFETIME, 10)
        );

        /// <summary>
        /// The goods above are declared first yet read these values. That works only because const
        /// values are fixed at compile time, unlike static fields, whose textual order matters. The
        /// purchase handler compares against the literal "buyInfintiveLevel", so changing
        /// BUY_INFINITIVE_LEVEL breaks that match.
        /// </summary>
        public const string TUFF = "solveLevels";
		public const string NO_ADS_LIFETIME_PRODUCT_ID = "fullVersion";
        public const string BUY_LIFETIME = "liftime";
        public const string BUY_INFINITIVE_LEVEL = "buyInfintiveLevel";
        public const string SSS = "ssssssssss";

    }
}

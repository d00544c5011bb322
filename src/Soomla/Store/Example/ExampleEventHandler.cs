/*
 * Subscribes handlers to SOOMLA's static StoreEvents when constructed. Most handlers are empty;
 * onItemPurchased does the game's work. Its effect depends on the active scene. Outside MainMenu
 * it plays the win music, then either calls DonePurchase on the game panels or, in LevelsMenu,
 * records the purchase in PlayerPrefs and hides GoflBinahaiat. In MainMenu it reacts only to the
 * buyInfintiveLevel item, recording it and calling RemoveAdds on the AppManeger object.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace Soomla.Store.Example
{
	/// <summary>
	/// This class handles SOOMLA store's events.
	/// </summary>
	public class ExampleEventHandler  {

		/// <summary>
		/// Adds to static events, so every instance registers its own handlers, and two instances
		/// would run each handler twice.
		/// </summary>
		public ExampleEventHandler() {
			StoreEvents.OnMarketPurchase += onMarketPurchase;
			StoreEvents.OnMarketRefund += onMarketRefund;
			StoreEvents.OnItemPurchased += onItemPurchased;
			StoreEvents.OnGoodEquipped += onGoodEquipped;
			StoreEvents.OnGoodUnEquipped += onGoodUnequipped;
			StoreEvents.OnGoodUpgrade += onGoodUpgrade;
			
			StoreEvents.OnBillingSupported += onBillingSupported;
			StoreEvents.OnBillingNotSupported += onBillingNotSupported;
			StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
			StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
			StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
			StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
			
			StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
			StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
			StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
			StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
			StoreEvents.OnIabServiceStarted += onIabServiceStarted;
			StoreEvents.OnIabServiceStopped += onIabServiceStopped;
		}

		public void onUnexpectedStoreError(int errorCode) {
			SoomlaUtils.LogError("ExampleEventHandler", "error with code: " + errorCode);
		}

		public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {

        }

		public void onMarketRefund(PurchasableVirtualItem pvi) {

        }

		/// <summary>
		/// Outside MainMenu, pvi is not inspected, so any purchased item takes the same path.
		/// </summary>
		public void onItemPurchased(PurchasableVirtualItem pvi, string payload) {
         
            if (SceneManager.GetActiveScene().name != "MainMenu")
            {
                SoundManeger.instanse.winMusic.Play();
                // The MainMenu test is always true here because the outer branch already excluded
                // it, so the else branch runs only in LevelsMenu.
                if (SceneManager.GetActiveScene().name != "LevelsMenu" && SceneManager.GetActiveScene().name != "MainMenu")
                {
                    AllGamePanelsManager.instans.DonePurchase();
                }
                else
                {
                    // The purchase is stored as the value 5 under BinahaiatIsBuyed; the MainMenu
                    // branch stores the same value.
                    PlayerPrefs.SetInt("BinahaiatIsBuyed", 5);
                    // GameObject.Find returns only an active object with that name; if none exists
                    // the call on its result throws a NullReferenceException.
                    GameObject.Find("GoflBinahaiat").SetActive(false);
                }



            }
            else
            {
                // The ID compared here equals MuffinRushAssets.BUY_INFINITIVE_LEVEL; other
                // purchases made from MainMenu change nothing.
                if (pvi.ID == "buyInfintiveLevel")
                {
                    PlayerPrefs.SetInt("BinahaiatIsBuyed", 5);
                    // Requires a GameObject named AppManeger with an AppManeger component in the
                    // scene; otherwise this line throws.
                    GameObject.Find("AppManeger").GetComponent<AppManeger>().RemoveAdds();
                }
            }


        }

		public void onGoodEquipped(EquippableVG good) {
        }

		public void onGoodUnequipped(EquippableVG good) {
        }

		public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade) {
        }

		public void onBillingSupported() {
			
		}

		public void onBillingNotSupported(){
			
		}
		
		public void onMarketPurchaseStarted(PurchasableVirtualItem pvi) {
			
		}
		
		public void onItemPurchaseStarted(PurchasableVirtualItem pvi) {
			
		}

		public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi) {
			
		}

		public void onMarketPurchaseDeferred(PurchasableVirtualItem pvi, string payload) {
			
		}

		public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded) {
			
		}
		
		public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded) {
			
		}
		
		public void onRestoreTransactionsStarted() {
			
		}
		
		public void onRestoreTransactionsFinished(bool success) {
			
		}

		public void onVerificationStarted(PurchasableVirtualItem pvi) {
			
		}
		
		public void onSoomlaStoreInitialized() {
			
		}
		
		public void onIabServiceStarted() {
			
		}
		
		public void onIabServiceStopped() {
			
		}
		
		
	}
}

/*
 * Sets up ads and Unibill purchasing when the shop starts. It initializes AppLovin and preloads an
 * interstitial, disables itself if the inventory resource is missing, binds the purchase callbacks
 * and initializes the biller. It grants 1000 coins on a launch flagged 1 and shows the RemoveAds
 * button until that item's purchase count is 1. It restores transactions once, when the biller is
 * first ready. Restores reach analytics through a string flag that Update checks.
 */
using UnityEngine;
using System;

public class ShopInit: MonoBehaviour {

	public GoogleAnalyticsV4 gav;
	public GameObject RemoveAds;
	string restoredString ;

	void Start()
	{
		restoredString = string.Empty;

		AppLovin.InitializeSdk ();
		AppLovin.PreloadInterstitial ();



		// Without the inventory the rest of Start is skipped, so no bindings, credit or ads setup
		// happen.
		if (Resources.Load ("unibillInventory.json") == null) 
		{
			Debug.LogError ("You must define your purchasable inventory within the inventory editor!");
			gameObject.SetActive(false);
			return;
		}	

		// bindings
		Unibiller.onBillerReady += onBillerReady;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseCancelled += onCancelled;
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
		Unibiller.onPurchaseDeferred += onDeferred;

		Action<string,int> onProgress = (string item, int progress) => 
		{
			Debug.Log(item + " " + progress);
		};

		Unibiller.onDownloadProgressedEvent += onProgress;


		Unibiller.Initialise();

		// Credits only when FirstLaunch holds 1, then sets it to 2 so this runs once. A missing
		// key reads 0 and grants nothing.
		if (PlayerPrefs.GetInt ("FirstLaunch") == 1) 
		{
			Unibiller.CreditBalance ("Coin", 1000);
			PlayerPrefs.SetInt ("FirstLaunch", 2);
			PlayerPrefs.Save ();
		}

		// The button shows for any count other than exactly 1.
		if (Unibiller.GetPurchaseCount ("RemoveAds") != 1) 
		{
			RemoveAds.SetActive (true);
		}

		UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
	}
		
	void Update()
	{
		if (!String.IsNullOrEmpty(restoredString)) 
		{
			gav.LogEvent("Restore", "Transactions", "Launch",1);
			restoredString = String.Empty;
		}
	}

	// The bindings are static: drop them with this object, so a shop left behind hears no more events.
	void OnDestroy()
	{
		Unibiller.onBillerReady -= onBillerReady;
		Unibiller.onTransactionsRestored -= onTransactionsRestored;
		Unibiller.onPurchaseCancelled -= onCancelled;
		Unibiller.onPurchaseFailed -= onFailed;
		Unibiller.onPurchaseCompleteEvent -= onPurchased;
		Unibiller.onPurchaseDeferred -= onDeferred;
	}

	public void PurchaseRemoveAds()
	{
		Unibiller.initiatePurchase("RemoveAds", string.Empty);
	}

		// Purchasable item callbacks
    void onBillerReady(UnibillState state) 
	{
        Debug.Log("onBillerReady:" + state);

		// The Restored key limits restoring to the first biller-ready call that finds it missing.
		if (PlayerPrefs.HasKey ("Restored") == false) {
			Unibiller.restoreTransactions ();
			PlayerPrefs.SetInt ("Restored", 1);
			PlayerPrefs.Save ();
		}
    }
	

    void onTransactionsRestored (bool success)
    {
		// Any non-empty string makes the next Update log one analytics event, whether or not
		// success is true.
		restoredString = "Transactions Restored";
        Debug.Log("Transactions restored.");
    }

	// Events
	void onPurchased(PurchaseEvent e) 
	{
		Debug.Log("Purchase OK: "+e.PurchasedItem.Id);
		Debug.Log("Receipt: "+e.Receipt);
		Debug.Log (string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));

		// Hides the button as soon as that purchase completes, without waiting for a restart.
		if (e.PurchasedItem.LocalId == "RemoveAds") 
		{
			RemoveAds.SetActive(false);
		}
	}

	void onCancelled(PurchasableItem item) {
		Debug.Log("Purchase cancelled: "+item.Id);
	}

	void onDeferred(PurchasableItem item) {
		Debug.Log("Purchase deferred blud: "+item.Id);
	}


	void onFailed(PurchasableItem item) {
		Debug.Log("Purchase failed: "+item.Id);
	}
}

/*
 * Drives a shop screen built on the Unibiller billing API. Start initialises the biller,
 * subscribes the private handlers to its static events, fills the price labels with the store's
 * localized prices, and then sets up the coin and lock displays. Purchases go out through
 * PurchaseCoinPack1 with an item id, and their results come back later to the handlers, which
 * refresh the coin label and log to analytics. OnDestroy removes the handlers that Start added,
 * and Escape returns to the garage through the Loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameModeShopManager : MonoBehaviour {
	#region PUBLIC
	public Text CoinText;	
	public Text Cash1;
	public Text Cash2;
	public Text Cash3;
	public Text Cash4;
	public Text CashDouble;
	public Text RemoveAds;
	public Text Bani;
	public GameObject RainLock;	
	public GameObject SnowLock;
	public GameObject CityLock;
	public GameObject RemoveAdsPanel;
	public GameObject CashDoublerPanel;
	public Button RainButton;	
	public Button SnowButton;
	public Button CityButton;
	public GoogleAnalyticsV4 gav;

	#endregion

	private void Start () {
		Unibiller.Initialise(null);
		Unibiller.onBillerReady += onBillerReady;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseCancelled += onCancelled;
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
		Unibiller.onPurchaseDeferred += onDeferred;

		// Only logs download progress; being an anonymous lambda, it is not among the handlers
		// OnDestroy removes.
		Unibiller.onDownloadProgressedEvent += (string item, int progress) => 
		{
			Debug.Log(item + " " + progress);
		};

		var pack1 = Unibiller.GetPurchasableItemById ("CoinPack1");
		Cash1.text = pack1.localizedPriceString;

		var pack2 = Unibiller.GetPurchasableItemById ("CoinPack2");
		Cash2.text = pack2.localizedPriceString;

		var pack3 = Unibiller.GetPurchasableItemById ("CoinPack3");
		Cash3.text = pack3.localizedPriceString;

		var pack4 = Unibiller.GetPurchasableItemById ("CoinPack4");
		Cash4.text = pack4.localizedPriceString;

		var pack5 = Unibiller.GetPurchasableItemById("RemoveAds");
		RemoveAds.text = pack5.localizedPriceString;

		var pack6 = Unibiller.GetPurchasableItemById("CoinDoubler");
		CashDouble.text = pack6.localizedPriceString;

		refresh();
		RefreshNonConsumable();
	}

	#region PUBLIC
	public void Restore()
	{
		Unibiller.restoreTransactions();
	}

	/// <summary>
	/// A panel hides only when the purchase count is exactly 1, so a count of 0 leaves the offer
	/// visible; nothing here shows a panel again.
	/// </summary>
	public void RefreshNonConsumable() {
			if (Unibiller.GetPurchaseCount ("RemoveAds") == 1)
				RemoveAdsPanel.SetActive (false);
			if (Unibiller.GetPurchaseCount ("CoinDoubler") == 1)
				CashDoublerPanel.SetActive (false);
	}

	void Update()
	{
		if (Input.GetKeyUp (KeyCode.Escape))
		{
			PlayerPrefs.SetString("level", "garaj2");
			Application.LoadLevel("Loading");
		}
	}

	/// <summary>
	/// Locks are only ever switched on: a missing or zero flag shows the lock and disables the
	/// button, while a nonzero flag leaves both as the scene set them up.
	/// </summary>
	public void refresh() {
		CoinText.text = Unibiller.GetCurrencyBalance ("Coin").ToString ();

		if (PlayerPrefs.GetInt ("Rain", 0) == 0) {
			RainLock.SetActive(true);
			RainButton.interactable = false;
		}
		
		if (PlayerPrefs.GetInt ("Snow", 0) == 0) {
			SnowLock.SetActive(true);
			SnowButton.interactable = false;
		}
		
		if (PlayerPrefs.GetInt ("City", 0) == 0) {
			CityLock.SetActive(true);
			CityButton.interactable = false;
		}
		
	}

	/// <summary>
	/// objName goes straight to Unibiller as the item id, so any item can be bought through this
	/// method; the outcome arrives later through onPurchased, onCancelled, onFailed or onDeferred.
	/// </summary>
	public void PurchaseCoinPack1(string objName)
	{
		Unibiller.initiatePurchase (objName, string.Empty);
	}

	public void RefreshMoney(Text text) {
		text.text = Unibiller.GetCurrencyBalance ("Coin").ToString ();
	}

	void OnApplicationQuit(){
		gav.StopSession ();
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
	#endregion

	void onBillerReady( UnibillState state )
	{
		UnityEngine.Debug.Log( "onBillerReady:" + state );
	}

	void onTransactionsRestored (bool success)
	{
		UnityEngine.Debug.Log( "Transactions restored." );
	}
	/// <summary>
	/// Refreshes the coin label after every completed purchase, whatever the item, then logs the
	/// item's localized title to analytics.
	/// </summary>
	void onPurchased( PurchaseEvent e )
	{
		RefreshMoney (CoinText);
		gav.LogEvent ("Purchase - Shop", e.PurchasedItem.localizedTitle, "Successful", 1);
		UnityEngine.Debug.Log( "Purchase OK: " + e.PurchasedItem.Id );
		UnityEngine.Debug.Log( "Receipt: " + e.Receipt );
		UnityEngine.Debug.Log( String.Format( "{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount( e.PurchasedItem ) ) );
	}
	void onCancelled( PurchasableItem item )
	{
		gav.LogEvent ("Purchase - Shop", item.localizedTitle, "Canceled", 1);
		UnityEngine.Debug.Log( "Purchase cancelled: " + item.Id );
	}
	void onDeferred( PurchasableItem item )
	{
		UnityEngine.Debug.Log( "Purchase deferred blud: " + item.Id );
	}
	void onFailed( PurchasableItem item )
	{
		gav.LogEvent ("Purchase - Shop", item.localizedTitle, "Failed", 1);
	}
}

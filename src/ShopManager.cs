/*
 * Runs a shop screen on the Unibiller billing API and reports shop activity to analytics through
 * gav. Start initialises billing, binds the purchase callbacks, fills the UI texts with each
 * item's localized price and the Coin balance, and hides panels for one-time items already owned.
 * Completed and cancelled purchases only store the item title in a field, and the next Update
 * sends the analytics event and clears it. Failures are logged at once, and OnDestroy unbinds the
 * named handlers that Start bound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
	public Text CoinText, Cash1, Cash2, Cash3, Cash4, CashDouble, RemoveAds;
	public GameObject CashDoublerPanel, RemoveAdsPanel;
	public Text Bani;
	public GoogleAnalyticsV4 gav;
	/// <summary>
	/// Title of the last completed purchase, waiting for Update to log it; an empty string means
	/// nothing is pending.
	/// </summary>
	private string ThePurchase;
	private string TheFail;


	public void Restore()
	{
		Unibiller.restoreTransactions();
		
	}
	// Update is called once per frame
	void Update()
	{
		// Each pending title is sent once and then reset to empty, so later frames skip it.
		if(!string.IsNullOrEmpty(ThePurchase))
		{
			gav.LogEvent("Purchase - Shop",ThePurchase ,"Successful", 1);
			ThePurchase = string.Empty;
		}
		
		if(!string.IsNullOrEmpty(TheFail))
		{
			gav.LogEvent("Purchase - Shop",TheFail,"Canceled", 1);
			TheFail = string.Empty;
		}

	}

	void Start()
	{
		// Both fields start empty, so Update logs nothing until a purchase callback fills one.
		ThePurchase = string.Empty;
		TheFail = string.Empty;
		gav.LogScreen("Garaj");
		// Start the Billing system:
		Unibiller.Initialise();

		// Subscribe to events we are interested in:
		Unibiller.onBillerReady += onBillerReady;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseCancelled += onCancelled;
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
		Unibiller.onPurchaseDeferred += onDeferred;
		Unibiller.onDownloadProgressedEvent += (string item, int progress)  => {
			Debug.Log(item + " " + progress);
		};

		CoinText.text = Unibiller.GetCurrencyBalance("Coin").ToString();

		// Each id is looked up among Unibiller's items, and its price string comes already
		// formatted for the store's locale.
		PurchasableItem PI=Unibiller.GetPurchasableItemById ("CoinPack1");
		Cash1.text = PI.localizedPriceString;

		PI=Unibiller.GetPurchasableItemById ("CoinPack2");
		Cash2.text = PI.localizedPriceString;

		PI=Unibiller.GetPurchasableItemById ("CoinPack3");
		Cash3.text = PI.localizedPriceString;

		PI=Unibiller.GetPurchasableItemById ("CoinPack4");
		Cash4.text = PI.localizedPriceString;

		PI=Unibiller.GetPurchasableItemById ("RemoveAds");
		RemoveAds.text = PI.localizedPriceString;

		PI=Unibiller.GetPurchasableItemById ("CoinDoubler");
		CashDouble.text = PI.localizedPriceString;

		RefreshMoney(Bani);
		RefreshNonConsumable ();
	}

	public void RefreshNonConsumable()
	{
		// A purchase count of exactly 1 hides the offer panel, while a count of 0 leaves it shown.
		if (Unibiller.GetPurchaseCount ("RemoveAds") == 1)

		{
			RemoveAdsPanel.SetActive (false);
		}
		if (Unibiller.GetPurchaseCount ("CoinDoubler") == 1)
			
		{
			CashDoublerPanel.SetActive (false);
		}
	}

	void onBillerReady(UnibillState state)
	{
		Debug.Log("onBillerReady:" + state);
		
	}

	void onTransactionsRestored (bool success)
	{
		Debug.Log("Transactions restored.");
	}
	
	void  onPurchased(PurchaseEvent e)
	{
		// Only CoinText is refreshed here, while Start refreshes Bani.
		RefreshMoney(CoinText);

		// Only the title is stored here, and the analytics event waits for the next Update.
		ThePurchase = e.PurchasedItem.localizedTitle;
		Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
		Debug.Log("Receipt: " + e.Receipt);
		Debug.Log(string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));
		
	}
	
	void onCancelled(PurchasableItem item)
	{
		TheFail = item.localizedTitle;
		Debug.Log("Purchase cancelled: " + item.Id);
		
	}
	void onDeferred                 (PurchasableItem item)
	{
		Debug.Log("Purchase deferred blud: " + item.Id);
	}
	void onFailed(PurchasableItem item)
	{
		// Unlike completions and cancellations, failures go to analytics straight from the
		// callback.
		gav.LogEvent("Purchase - Shop",item.localizedTitle,"Failed", 1);
		
	}
	
	/// <summary>
	/// Buys whatever item id objName holds, for example "RemoveAds", after logging an IAP initiate
	/// event.
	/// </summary>
	public void PurchaseCoinPack1(string objName)
	{
		gav.LogEvent("IAP","initiate",objName, 1);
		Unibiller.initiatePurchase(objName, string.Empty);
	}
	
	
	public void RefreshMoney(Text text)
	{
		// Writes the current Coin balance into whichever Text it is given.
		text.text = Unibiller.GetCurrencyBalance("Coin").ToString();
	}

	void OnApplicationQuit()
	{
		gav.StopSession();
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
}

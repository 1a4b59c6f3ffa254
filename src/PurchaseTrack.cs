/*
 * Unlocks a race track for coins. The price depends on the track name, and too low a balance opens
 * the shop panel. A successful purchase debits the coins, saves an unlock flag and updates the
 * coin label.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseTrack : MonoBehaviour 
{
	public GameModeShopManager gmsm;
	public GameObject ShopPanel;
	 
	public Button ObjectButton;
	public Text CoinText;
	public GoogleAnalyticsV4 gav;

	public void purchaseTrack(string track)
	{
		decimal cash = Unibiller.GetCurrencyBalance("Coin");
		// Rain costs 15000, Snow 30000 and City 50000, and a balance equal to the price is enough.
		// An unknown name changes nothing except refreshing the coin text.
		switch (track) {
		case "Rain":
			if (cash < 15000) {
			ShopPanel.SetActive (true);
				gav.LogEvent("Track","purchase","bani insuficienti",15000);
			} else {
				
				Unibiller.DebitBalance("Coin",15000);

				// The flag is saved under the track's name with value 1. The purchase control then
				// hides itself, and the track button becomes usable.
				PlayerPrefs.SetInt ("Rain", 1);
				PlayerPrefs.Save ();
				ObjectButton.interactable = true;
					this.gameObject.SetActive(false);
				gav.LogEvent("Track","purchase","Rain",15000);
			}
			break;
		case "Snow":
			if (cash < 30000) {
				ShopPanel.SetActive (true);
				gav.LogEvent("Track","purchase","bani insuficienti",30000);
			} else {
				
				Unibiller.DebitBalance("Coin",30000);

				PlayerPrefs.SetInt ("Snow", 1);
				PlayerPrefs.Save ();
				ObjectButton.interactable = true;
					this.gameObject.SetActive(false);
				gav.LogEvent("Track","purchase","Snow",30000);
			}
			break;
		case "City":
			if (cash < 50000) {
				ShopPanel.SetActive (true);
				gav.LogEvent("Track","purchase","City",50000);
				gav.LogEvent("Track","purchase","bani insuficienti",50000);
			} else {
				
				Unibiller.DebitBalance("Coin",50000);

				PlayerPrefs.SetInt ("City", 1);
				PlayerPrefs.Save ();
				ObjectButton.interactable = true;
					this.gameObject.SetActive(false);
				gav.LogEvent("Track","purchase","City",50000);
			}
			break;
		}
		CoinText.text = Unibiller.GetCurrencyBalance("Coin").ToString();
	}
}

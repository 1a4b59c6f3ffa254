/*
 * Buys a rim colour for the car currently shown in the garage. A purchase needs a coin balance
 * above the price, saves an unlock flag for that car and colour, and then removes the lock so the
 * colour button can be used.
 */
using UnityEngine;
using UnityEngine.UI;

public class RimPurchase : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		CarNo = garaj.pozitieMasina;
	}
	public GoogleAnalyticsV4 gav;
	public GarajManager garaj;
	public int culoare;
	public float price;
	int CarNo;
	public GameObject Lacat;
	Button parentColor;
	public GameObject ShopPanel;

	void Destroyer()
	{
		CarNo = garaj.pozitieMasina;
		// Finds the colour Button on the parent object or one of its ancestors and enables it.
		parentColor = transform.parent.GetComponentInParent<Button>();
		parentColor.interactable = true;
		Lacat.SetActive(false);
		this.gameObject.SetActive(false);
	}
	public void enabler(){
		Lacat.SetActive (true);
	}
	
	public void disabler(){
		Lacat.SetActive (false);
		this.gameObject.SetActive (false);
	}


	public void PurchaseColor()
	{
		// The balance must be strictly greater than the price; with an equal balance, the shop
		// opens instead.
		if (Unibiller.GetCurrencyBalance("Coin") <= (decimal)price) {
			gav.LogEvent("Rim","purchase","bani insuficienti",(long)price);
			ShopPanel.SetActive(true);
		} else {
			gav.LogEvent("Rim","purchase",culoare.ToString(),(long)price);
			Unibiller.DebitBalance ("Coin", (decimal)price);
			// The car number is read again because the garage selection can change after Start.
			// Car 3 with colour 2 saves the key "Car32".
			CarNo = garaj.pozitieMasina;
			PlayerPrefs.SetInt ("Car" + CarNo.ToString() + culoare.ToString(), 1);
			Destroyer ();
		}
	}


}

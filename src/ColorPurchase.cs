using UnityEngine;
using UnityEngine.UI;

public class ColorPurchase : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		CarNo = garaj.pozitieMasina;
	}
	public GoogleAnalyticsV4 gav;
	public GarajManager garaj;
	public string culoare;
	public float price;
	int CarNo;
	public GameObject Lacat;
	Button parentColor;
	public GameObject ShopPanel;

	void Destroyer()
	{
		CarNo = garaj.pozitieMasina;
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
		// A balance exactly equal to the price is refused.
		if (Unibiller.GetCurrencyBalance("Coin") <= (decimal)price) {
			gav.LogEvent("Color","purchase","bani insuficienti",(long)price);
			ShopPanel.SetActive(true);
		} else {
			gav.LogEvent("Color","purchase",culoare,(long)price);
			Unibiller.DebitBalance ("Coin", (decimal)price);
			// The unlock key is "Car" + car + colour, so car 3 in verde gives "Car3verde", the key
			// GarajCarID.CheckCarColorPref reads.
			CarNo = garaj.pozitieMasina;
			PlayerPrefs.SetInt ("Car" + CarNo.ToString() + culoare, 1);
			Destroyer ();
		}
	}
}

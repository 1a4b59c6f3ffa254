using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The locked-car panel: names the car now shown.
/// </summary>
public class LockedCarGarajScript : MonoBehaviour {

	public GarajManager garaj;
	public Text Nume;

	public void ChangeLocked ()
	{
		Nume.text = garaj.car [garaj.pozitieMasina].name;
	}
}

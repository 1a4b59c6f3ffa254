using UnityEngine;

/// <summary>
/// The rim buttons: a pick swaps the shown car's four wheels for that rim's prefab. RimNo stays 0
/// until a pick; GarajManager saves it as "rim".
/// </summary>
public class WheelManager : MonoBehaviour {

	public GarajManager garaj;
	// Rim prefabs by rim number; slot 0 is unused.
	public GameObject[] roti;
	public int RimNo;

	public void ChangeRim (int rim)
	{
		GarajCarID masina = garaj.car [garaj.pozitieMasina];
		RimNo = rim;
		masina.Roata = roti [rim];
		garaj.DeleteWheels ();
		for (int i = 0; i <= 3; i++) 
		{
			masina.StartCoroutine (masina.ChangeWheel (i));
		}
	}
}

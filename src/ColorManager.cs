using UnityEngine;

/// <summary>
/// The colour buttons: a pick paints the shown car's body and saves it as "color" + car, the key
/// GarajCarID and GetCarAP read. ColorNo stays empty until a pick.
/// </summary>
public class ColorManager : MonoBehaviour {

	public GarajManager garaj;
	public string ColorNo = string.Empty;

	public void ChangeColor (string culoare)
	{
		GarajCarID masina = garaj.car [garaj.pozitieMasina];
		ColorNo = culoare;
		masina.colorID = culoare;
		switch (culoare) 
		{
		case "galben":
			masina.caroserie.material.SetColor ("_Color", Color.yellow);
			break;
		case "albastru":
			masina.caroserie.material.SetColor ("_Color", Color.blue);
			break;
		case "rosu":
			masina.caroserie.material.SetColor ("_Color", Color.red);
			break;
		case "verde":
			masina.caroserie.material.SetColor ("_Color", Color.green);
			break;
		case "mov":
			masina.caroserie.material.SetColor ("_Color", Color.magenta);
			break;
		case "negru":
			masina.caroserie.material.SetColor ("_Color", Color.black);
			break;
		case "gri":
			masina.caroserie.material.SetColor ("_Color", Color.grey);
			break;
		}
		PlayerPrefs.SetString ("color" + masina.CarID.ToString (), culoare);
		PlayerPrefs.Save ();
	}
}

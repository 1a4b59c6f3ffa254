using UnityEngine;

/// <summary>
/// Main menu, first launch only (no "FirstLaunch" key yet): car 1 unlocked, the free colours
/// (galben, albastru, rosu) and rims 1 to 4 for every car, each car's stats from the level-0 row of
/// PlayerControl2's tuning table, and "FirstLaunch" 1 so ShopInit grants its coins. Runs in Awake,
/// before ShopInit's Start.
/// </summary>
public class FirstLaunch : MonoBehaviour {

	// Level-0 row per car, slot 0 unused: maxSpeedMPS, steerSpeed and breaking.
	static readonly float[] maxSpeedMPS = { 0, 25, 27, 30, 30, 33, 45, 40, 49, 57, 59 };
	static readonly float[] steerSpeed = { 0, 0.3f, 0.3f, 0.4f, 0.4f, 0.4f, 0.29f, 0.3f, 0.3f, 0.45f, 0.35f };
	static readonly float[] breaking = { 0, 0.07f, 0.07f, 0.07f, 0.1f, 0.1f, 0.12f, 0.1f, 0.1f, 0.13f, 0.14f };

	void Awake () 
	{
		if (PlayerPrefs.HasKey ("FirstLaunch")) 
		{
			return;
		}
		PlayerPrefs.SetInt ("FirstLaunch", 1);
		PlayerPrefs.SetInt ("Car1Locked", 1);
		for (int i = 1; i <= 10; i++) 
		{
			string masina = "Car" + i.ToString ();
			PlayerPrefs.SetInt (masina + "galben", 1);
			PlayerPrefs.SetInt (masina + "albastru", 1);
			PlayerPrefs.SetInt (masina + "rosu", 1);
			for (int rim = 1; rim <= 4; rim++) 
			{
				PlayerPrefs.SetInt (masina + rim.ToString (), 1);
			}
			PlayerPrefs.SetInt (masina + "Speed", (int)maxSpeedMPS [i]);
			PlayerPrefs.SetInt (masina + "Handling", (int)Mathf.Round (steerSpeed [i] * 100));
			// Kept in sixtieths, as PlayerControl2 reads "Car{n}Breaking".
			PlayerPrefs.SetInt (masina + "Breaking", (int)Mathf.Round (breaking [i] * 60));
		}
		PlayerPrefs.Save ();
	}
}

using UnityEngine;

/// <summary>
/// An upgrade panel for one stat ("Speed", "Handling" or "Breaking"): ResetUpgrades shows the shown
/// car's stored value again.
/// </summary>
public class UpgradeGaraj : MonoBehaviour {

	public GarajManager garaj;
	public string Stat;

	public void ResetUpgrades ()
	{
		switch (Stat) 
		{
		case "Speed":
			garaj.refreshSpeed ();
			break;
		case "Handling":
			garaj.refreshHandling ();
			break;
		case "Breaking":
			garaj.refreshBreaking ();
			break;
		}
	}
}

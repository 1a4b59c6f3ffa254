/*
 * Stores the player's menu choices as PlayerPrefs strings and then loads the Loading scene.
 * GameType records the game mode under "Type". Each start method records the environment under
 * "Level", sets "level" to Level1 and sets the light flags before switching scenes; "Level" and
 * "level" are two separate keys.
 */
using UnityEngine;

public class GameModeManager : MonoBehaviour {
	#region PUBLIC
	/// <summary>
	/// Unrecognised names match no case and leave the stored "Type" as it was; only "TimeTrial" is
	/// stored under a different value, "Trial".
	/// </summary>
	public void GameType (string type) {
		switch (type) {
		case "Endless":
			PlayerPrefs.SetString("Type", "Endless");
			break;
		case "Endless2":
			PlayerPrefs.SetString("Type", "Endless2");
			break;
		case "TimeTrial":
			PlayerPrefs.SetString("Type", "Trial");
			break;
		case "Free":
			PlayerPrefs.SetString("Type", "Free");
			break;
		case "Police":
			PlayerPrefs.SetString("Type", "Police");
			break;
		case "Daily":
			PlayerPrefs.SetString("Type", "Daily");
			break;
		case "City":
			PlayerPrefs.SetString("Type", "City");
			break;
		}
	}

	/// <summary>
	/// This is the only start method that never writes "lightning", so any value stored on an
	/// earlier run stays in effect.
	/// </summary>
	public void HillStart () {
		PlayerPrefs.SetString("Level","Hills");
		PlayerPrefs.SetString("level","Level1");
		PlayerPrefs.SetString("light","on");
		Application.LoadLevel("Loading");
	}

	public void DesertStart () {
		PlayerPrefs.SetString("Level","Desert");
		PlayerPrefs.SetString("level","Level1");
		PlayerPrefs.SetString("light","on");
		PlayerPrefs.SetString("lightning","off");
		Application.LoadLevel("Loading");
	}

	public void RainStart () {
		PlayerPrefs.SetString("Level","Rain");
		PlayerPrefs.SetString("level","Level1");
		PlayerPrefs.SetString("light","off");
		PlayerPrefs.SetString("lightning","on");
		Application.LoadLevel("Loading");
	}

	public void CityStart () {
		PlayerPrefs.SetString("Level","City");
		PlayerPrefs.SetString("level","Level1");
		PlayerPrefs.SetString("light","off");
		PlayerPrefs.SetString("lightning","off");
		Application.LoadLevel("Loading");
	}

	public void SnowStart () {
		PlayerPrefs.SetString("Level","Snow");
		PlayerPrefs.SetString("level","Level1");
		PlayerPrefs.SetString("light","on");
		PlayerPrefs.SetString("lightning","off");
		Application.LoadLevel("Loading");
	}

	/// <summary>
	/// Only "level" changes here; "Level", "Type" and the light flags keep their previous values.
	/// </summary>
	public void GoToGarage () {
		PlayerPrefs.SetString("level","garaj2");
		Application.LoadLevel("Loading");
	}

	#endregion
}

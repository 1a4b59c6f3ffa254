using UnityEngine;

/// <summary>
/// Holds the game type that GameModeManager saved as "Type".
/// </summary>
public class ModeManager : MonoBehaviour {

	public string Mode;

	void Start () 
	{
		Mode = PlayerPrefs.GetString ("Type");
	}
}

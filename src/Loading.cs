using UnityEngine;

/// <summary>
/// The Loading scene: loads the scene whose name the caller saved as "level".
/// </summary>
public class Loading : MonoBehaviour {

	void Start () 
	{
		Application.LoadLevel (PlayerPrefs.GetString ("level"));
	}
}

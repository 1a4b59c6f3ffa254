using UnityEngine;

/// <summary>
/// The race's sound clips; suneteObj[0] is the crash.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioClip[] suneteObj;
}

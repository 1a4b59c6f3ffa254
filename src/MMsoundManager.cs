using UnityEngine;

public class MMsoundManager : MonoBehaviour {

	public AudioSource[] sunete;

	/// <summary>
	/// Plays sound i, unless it is still playing, so repeated calls do not overlap.
	/// </summary>
	public void PlaySoundOverlapCheck (int i) 
	{
		if (!sunete [i].isPlaying) 
		{
			sunete [i].Play ();
		}
	}
}

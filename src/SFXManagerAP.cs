/*
 * Applies a third of the saved "Sound" value to its sources and shares it through the static
 * volum. SetVolume saves the slider value before reapplying it. MuteSFX(false) mutes and
 * MuteSFX(true) unmutes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SFXManagerAP : MonoBehaviour 
{
	public AudioSource[] sunete;
	public static float volum;
	public Slider SFXVol;

	// Use this for initialization
	void Start () 
	{
		// A saved 0.9 gives 0.3. A missing key reads 0.
		volum = PlayerPrefs.GetFloat ("Sound") / 3f;
		
		for (int i = 0; i <= sunete.Length - 1; i++) 
		{
			sunete[i].volume = volum;
		}
	}

	public void SetVolume()
	{
		PlayerPrefs.SetFloat ("Sound", SFXVol.value);
		ChangeVolume ();
	}


	public void ChangeVolume()
	{
		volum = PlayerPrefs.GetFloat ("Sound") / 3f;

		for (int i = 0; i <= sunete.Length - 1; i++) 
		{
			sunete[i].volume = volum;
		}
	}

	public void MuteSFX (bool OnOff)
	{
		if (OnOff == false) 
		{
			for (int i = 0; i <= sunete.Length - 1; i++) 
			{
				sunete [i].mute = true;
			}
		} 
		else 
		{
			for (int i = 0; i <= sunete.Length - 1; i++) 
			{
				sunete [i].mute = false;
			}
		}
		ChangeVolume ();
	}
}

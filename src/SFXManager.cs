/*
 * Loads the saved "Sound" volume, storing 1 when no value exists, and applies it to the slider and
 * every listed AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;

public class SFXManager : MonoBehaviour {
	public AudioSource[] sunete;
	public Slider sl;
	public MMsoundManager mgr;
	float volum;


	void Start() {
		if (PlayerPrefs.HasKey ("Sound")) {
			volum = PlayerPrefs.GetFloat ("Sound");
		}
		else {
			PlayerPrefs.SetFloat ("Sound", 1f);
			volum = 1f;
		}

		sl.value = volum;

		for (int i = 0; i <= sunete.Length - 1; i++) {
			sunete [i].volume = volum;
		}
	}

	/// <summary>
	/// Turning sound on saves 1 and moves the slider but sets no source volumes here. Turning it
	/// off disables the slider and sets every source to zero.
	/// </summary>
	public void SoundToggleOff(bool val) {
		if (val) {
			sl.enabled = true;
			PlayerPrefs.SetFloat ("Sound", 1f);
			sl.value = 1;


		} else {
			sl.enabled = false;
			PlayerPrefs.SetFloat ("Sound", 0f);
			for (int i = 0; i <= sunete.Length - 1; i++) {
				sunete [i].volume = 0;
			}
		}
	}

	public void SoundChange() {
		float volum = sl.value;

		PlayerPrefs.SetFloat ("Sound", volum);
		for (int i = 0; i <= sunete.Length - 1; i++) {
			sunete [i].volume = volum;
		}

		// Each slider change also asks mgr to play sound 0.
		mgr.PlaySoundOverlapCheck (0);
	}
}

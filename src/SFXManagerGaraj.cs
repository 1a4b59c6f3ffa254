/*
 * Sets every listed AudioSource once, at start, to the saved "Sound" volume at full scale.
 */
using UnityEngine;

public class SFXManagerGaraj : MonoBehaviour {
	public AudioSource[] sunete;

	void Start() {
		float micsunet = PlayerPrefs.GetFloat("Sound");
		for (int i = 0; i <= sunete.Length - 1; i++) {
			sunete[i].volume = micsunet;
		}
	}
}

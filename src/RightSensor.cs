/*
 * Counts other cars' "Sensor" colliders inside this right-side trigger, skipping those with this
 * sensor's parent. liber is true only at a count of zero, and Semnalizare toggles the indicator
 * object.
 */
using UnityEngine;

public class RightSensor : MonoBehaviour {

	public GameObject semnalizare;
	public bool liber = true;
	int masini;

	void OnTriggerEnter (Collider other)
	{	if (other.tag == "Sensor" && (other.transform.parent != transform.parent)) {
			masini++;
			liber = false;
		}
	}

	void OnTriggerExit (Collider other)
	{	if (other.tag == "Sensor" && (other.transform.parent != transform.parent)) {
			masini--;
			liber = masini == 0;
		}
	}

	// A hidden sensor hears no exits, so it starts again empty.
	void OnDisable ()
	{
		masini = 0;
		liber = true;
	}

	public void Semnalizare (bool onOff)
	{
		semnalizare.SetActive (onOff);
	}
}

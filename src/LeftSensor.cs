using UnityEngine;

public class LeftSensor : MonoBehaviour
{

	public GameObject semnalizare;
	public bool liber = true;

	void OnTriggerEnter (Collider other)
	{	if (other.tag == "Sensor" && (other.transform.parent != transform.parent)) {
			liber = false;
		}
	}

	void OnTriggerExit (Collider other)
	{	if (other.tag == "Sensor" && (other.transform.parent != transform.parent)) {
			liber = true;
		}
	}

	public void Semnalizare (bool onOff)
	{
		semnalizare.SetActive (onOff);
	}
}

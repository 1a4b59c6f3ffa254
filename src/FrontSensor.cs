/*
 * Brakes an AI car when its front trigger meets another AI car or the player. It shows both
 * brake-light objects, sets masina.Speed just under the car ahead, and eases it down while they
 * overlap, never below 0.01. When the overlap ends it restores the speed saved on entry. Touching
 * a "Restarter" destroys the car.
 */
using UnityEngine;

public class FrontSensor : MonoBehaviour {

	public GameObject frana1;
	public GameObject frana2;
	public AI2 AIParent;
	public CarAIScript masina;
	float initialSpeed;

	// Use this for initialization
	void Start () 
	{
		AIParent = GetComponentInParent<CarAIScript>().AIParent;
		initialSpeed = masina.Speed;
	}

	void OnTriggerEnter (Collider other) 
	{
		if (other.tag == "Restarter") 
		{
			Destroy(masina.gameObject);
		}

		if (other.tag == "AI" || other.tag == "Player") 
		{
			// Saved on each entry, so OnTriggerExit returns to the speed held just before this
			// brake.
			initialSpeed=masina.Speed;
			frana1.SetActive (true);
			frana2.SetActive (true);
			CarAIScript maGrija = other.GetComponent<CarAIScript> ();
			if (maGrija != null) 
			{
				masina.Speed = maGrija.Speed - 0.01f;
			} 
			else 
			{
				PlayerControl2 maGrija1 = other.GetComponent<PlayerControl2> ();
				// A player at torque 100 gives 100/20 - 2 = 3.
				masina.Speed = maGrija1.torque.Evaluate (maGrija1.rpm)/20 -2;
			}
		}
	}

	void OnTriggerStay (Collider other) 
	{
		if (other.tag == "AI" || other.tag == "Player") {
			if (masina.Speed <= 0.01f) {
				masina.Speed = 0.01f;
			} else {
				masina.Speed -= Time.deltaTime * 0.05f;
			}
		}
	}

	void OnTriggerExit (Collider other) 
	{
		if (other.tag == "AI" || other.tag == "Player") 
		{
			frana1.SetActive (false);
			frana2.SetActive (false);
			masina.Speed = initialSpeed;
		}
		frana1.SetActive (false);
		frana2.SetActive (false);
	}
}

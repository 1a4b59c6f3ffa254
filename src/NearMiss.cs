using UnityEngine;

public class NearMiss : MonoBehaviour {

	public float timeToCombo;
	public int comboCount;
	float tempTimer;

	// Use this for initialization
	void Start ()
	{	
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Each Car within timeToCombo of the last one extends the combo. Otherwise the count drops
		// to 0.
		if (tempTimer > 0) 
		{
			tempTimer -= Time.deltaTime;
		}

		if (tempTimer <= 0) 
		{
			comboCount = 0;
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Car") 
		{
			comboCount += 1;
			tempTimer = timeToCombo;
		}
	}
}

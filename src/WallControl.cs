/*
 * Scrolls railings. At Awake it caches the transforms of all objects tagged "Parapet". Each frame
 * it moves those whose name contains "railing" along local z, and wraps each one to z -0.6 once it
 * reaches the destroyer's local z.
 */
using UnityEngine;

public class WallControl : MonoBehaviour 
{
	Transform[] gard;
	GameObject[] gardGameObj;

	public Transform destroyer;

	public float constanta = 2;




	
	void Awake() 
	{
		// Objects tagged later are not picked up, since the search runs only here.
		gardGameObj = GameObject.FindGameObjectsWithTag ("Parapet");
		gard = new Transform[gardGameObj.Length];

		for (int i = 0; i <= gard.Length - 1; i++) 
		{
			gard [i] = gardGameObj [i].transform;
		}
	}

	void Update () 
	{
		System.GC.Collect ();

		for (int i = 0; i <= gard.Length - 1; i++) 
		{
			if (gard [i].name.Contains ("railing")) 
			{
				// The +0.6 target only gives a direction. Each step is at most
				// deltaTime/constanta, so 0.5 units per second with constanta 2.
				gard [i].localPosition = Vector3.MoveTowards (gard [i].localPosition, new Vector3 (gard [i].localPosition.x, gard [i].localPosition.y, gard [i].localPosition.z + 0.6f), Time.deltaTime / constanta);
				if (gard [i].localPosition.z >= destroyer.localPosition.z) {
					gard [i].localPosition = new Vector3 (gard [i].localPosition.x, gard [i].localPosition.y, -0.6f);
				}
			}

		}
	}
}

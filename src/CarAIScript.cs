using UnityEngine;

/// <summary>
/// A spawned traffic car: moves forward by Speed each physics step. FrontSensor reads and changes
/// Speed.
/// </summary>
public class CarAIScript : MonoBehaviour {

	public AI2 AIParent;
	public float Speed;

	void FixedUpdate () 
	{
		transform.Translate (Vector3.forward * Speed);
	}
}

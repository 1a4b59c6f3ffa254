/*
 * Reads the saved "rim" index, using 1 when it is 0 or unset. Puts one copy of that wheel prefab
 * at each child wheel point, parents it there, and then removes this component.
 */
using UnityEngine;

public class SetWheels : MonoBehaviour {

	public GameObject[] WheelPrefab;
	int CarRim;
	public Vector3[] WheelPos;
	public Quaternion[] WheelRot;
	public Transform[] ChildWheelPos;
	// Use this for initialization
	void Start () 
	{
		CarRim = PlayerPrefs.GetInt ("rim");
		if (CarRim == 0) 
		{
			CarRim = 1;
		}

		for (int i = 0; i <= ChildWheelPos.Length - 1; i++) 
		{
			GameObject child = Instantiate(WheelPrefab[CarRim], ChildWheelPos[i].position, new Quaternion ()) as GameObject;
			child.transform.parent = ChildWheelPos[i];
		}
		Destroy (this);
	}
}

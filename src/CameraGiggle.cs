using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes the camera for a few frames, then puts it back where it stood at Start.
/// </summary>
public class CameraGiggle : MonoBehaviour {

	public float putere = 0.2f;
	public int cadre = 6;
	Vector3 pozitie;

	void Start () 
	{
		pozitie = transform.localPosition;
	}

	public IEnumerator giggle ()
	{
		for (int i = 0; i < cadre; i++) 
		{
			transform.localPosition = pozitie + new Vector3 (Random.Range (-putere, putere), Random.Range (-putere, putere), 0);
			yield return null;
		}
		transform.localPosition = pozitie;
	}
}

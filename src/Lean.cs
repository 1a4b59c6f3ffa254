using UnityEngine;

/// <summary>
/// Eases the roll toward -LeanRotation (right) or +LeanRotation (left) while a flag is set, and back
/// to 0 otherwise, the way RotateParent eases the yaw.
/// </summary>
public class Lean : MonoBehaviour {

	public bool LeanDreapta;
	public bool LeanStanga;
	public float LeanRotation = 8;
	public float leanSpeed = 20f;

	void FixedUpdate () 
	{
		float tinta = 0;
		if (LeanDreapta == true) 
		{
			tinta = -LeanRotation;
		}
		if (LeanStanga == true) 
		{
			tinta = LeanRotation;
		}
		float lerpValue = Mathf.LerpAngle (transform.rotation.eulerAngles.z, tinta, Time.deltaTime * leanSpeed);
		transform.rotation = Quaternion.Euler (transform.eulerAngles.x, transform.eulerAngles.y, lerpValue);
	}

	public void LeanRight ()
	{
		LeanDreapta = true;
	}

	public void LeanLeft ()
	{
		LeanStanga = true;
	}

	public void LeanRightStop ()
	{
		LeanDreapta = false;
	}

	public void LeanLeftStop ()
	{
		LeanStanga = false;
	}
}

/*
 * Each physics step, eases the object's y rotation toward 0, +ParentRotation or -ParentRotation,
 * depending on two flags. The Vireaza methods set and clear these flags, and PlayerControl2 calls
 * them during tilt steering.
 */
using UnityEngine;

public class RotateParent : MonoBehaviour {

	public bool MoveDreapta;
	public bool MoveStanga;
	public float ParentRotation = 80;
	public float leanSpeed = 20f;
	private float curParentRotation;

	void FixedUpdate () 
	{

		if (MoveStanga==false && MoveDreapta ==false ) 
		{
			curParentRotation = transform.rotation.eulerAngles.y;
			// LerpAngle takes the short way round, so a stored 350 degrees is treated as -10. Each
			// step closes Time.deltaTime*leanSpeed of the gap. With a 0.02 step and leanSpeed 20
			// that is 40%, so from 0 toward 80 the angle goes to 32, then 51.2.
			float lerpValue  = Mathf.LerpAngle(curParentRotation,0,Time.deltaTime*leanSpeed);
			Quaternion rot = Quaternion.Euler(transform.eulerAngles.x, lerpValue, transform.eulerAngles.z);
			transform.rotation = rot;
			return;
		}
		if (MoveDreapta == true) 
		{
			curParentRotation = transform.rotation.eulerAngles.y;
			float lerpValue  = Mathf.LerpAngle(curParentRotation,ParentRotation,Time.deltaTime*leanSpeed);
			 
			Quaternion rot = Quaternion.Euler(transform.eulerAngles.x, lerpValue, transform.eulerAngles.z);
			transform.rotation = rot;
		}
		// If both flags are set, the right-turn easing runs first, and the left-turn easing then
		// pulls back from its result in the same step.
		if (MoveStanga == true) 
		{
			curParentRotation = transform.rotation.eulerAngles.y;
			float lerpValue  = Mathf.LerpAngle(curParentRotation,-ParentRotation,Time.deltaTime*leanSpeed);
			Quaternion rot = Quaternion.Euler(transform.eulerAngles.x, lerpValue, transform.eulerAngles.z);
			transform.rotation = rot;
		}
	}

	public void VireazaDreapta()
	{
		MoveDreapta = true;
	}

	public void VireazaStanga()
	{
		MoveStanga = true;
	}

	public void VireazaDreaptaStop()
	{
		MoveDreapta = false;
	}

	public void VireazaStangaStop()
	{
		MoveStanga = false;
	}
}

using UnityEngine;

public class Semnalizare : MonoBehaviour {
	public bool braking;
	public Color colorStart = Color.red;
	public Color colorEnd = Color.yellow;

	Renderer rend;

	// Use this for initialization
	void Start () 
	{
		rend = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (braking == true) 
		{
			rend.material.color = Color.red;
			return;
		}
		// Gives 0 to 1, so the colour swings start to end and back every 0.8 s.
		float time = Mathf.PingPong(Time.time, 0.4f)/0.4f;
		rend.material.color = Color.Lerp(colorStart,colorEnd, time);

	}
}

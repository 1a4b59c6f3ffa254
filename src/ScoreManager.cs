/*
 * Every 0.3 seconds turns player rpm into a speed of rpm*4+8 and adds points for it. It also adds
 * 100 for a flagged near miss, and in "Endless2" mode adds 10 for driving at local x of -2.5 or
 * less.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {
	public PlayerControl2 player;
	float viteza;
	float timpuri;
	public float Scor;
	public GameObject sageata;
	public GameObject nearmiss;
	public GameObject opposite;
	public Text ScoreBoard;

	// Update is called once per frame
	void Update ()
	{
		timpuri += Time.deltaTime;
		if (timpuri > 0.3f) 
		{
			timpuri = 0;
			viteza = player.rpm * 4 + 8;
			// Below 61 nothing is added. Speed 80 adds 20; speed 110 adds (110-60)*2 = 100 and
			// turns the text green.
			if (viteza > 60 && viteza < 100) 
			{
				Scor = Scor + viteza - 60;
				ScoreBoard.color = Color.white;	
				sageata.SetActive (false);
			} 
			else if (viteza >= 100) 
			{
				Scor = Scor + (viteza - 60) * 2;
				ScoreBoard.color = Color.green;	
				sageata.SetActive (false);
			}

			if (player.NearMiss == true)
			{
				// Off then on re-enables the popup object for each bonus. Clearing the flag makes
				// each near miss count once.
				nearmiss.SetActive (false);
				Scor = Scor + 100;
				player.NearMiss = false;
				nearmiss.SetActive (true);
			}

			if (player.transform.localPosition.x <= -2.5f && PlayerPrefs.GetString ("Type") == "Endless2") 
			{
				Scor = Scor + 10;
				opposite.SetActive (true);
			} 
			else 
			{
				opposite.SetActive (false);
			}

			ScoreBoard.text = Scor.ToString ("F0");
		}
	}
}

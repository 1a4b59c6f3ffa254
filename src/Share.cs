/*
 * Shares "Can you beat my score?" together with gmo's score, rounded to a whole number, through
 * the ShareBunch instance.
 */
using UnityEngine;

public class Share : MonoBehaviour {

	public GameOverManager gmo;
	private string subject = "Subiect";
	private string body = "the share";
	
	public void shareText()
	{
		ShareBunch.GetInstance().ShareText("Can you beat my score? " + Mathf.Round(gmo.score));
	}
}

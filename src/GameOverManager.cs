/*
 * Settles a finished run. GameOver1 reports scores and achievements to Google Play Games, freezes
 * time, and builds a coin prize from the player's distance, time above 100 and near misses. It
 * credits that prize through Unibiller and then destroys the scene's decoration objects. The score
 * shown is the ScoreManager value read once in Start. Share captures a screenshot under a name
 * that Start builds from the current time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.IO;
using System.Collections.Generic;

public class GameOverManager : MonoBehaviour {
	public GoogleAnalyticsV4 gav;
	public GameObject camera1;
	public GameObject decor;	
	public GameObject masina;
	public GameObject lumina;
	public GameObject lightning1;	
	public GameObject particles;
	public PlayerControl2 player;
	public ScoreManager scor;
	public ModeManager mode;
	public GameObject nearmiss;
	public Text distance;
	public Text speedAbove100;
	public Text nearMiss;
	public Text distancePrize;
	public Text speedAbove100Prize;
	public Text nearMissPrize;
	public Text totalPrize;
	public Text Cash;
	public Text ScoreBoard;
	public ModeManager theMode;
	public float score;

	
	private string Screenshot_Name;
	private int Screenshot_Count = 0;
	
	// Use this for initialization
	private void Start () {	
		score = scor.Scor;
		// Screenshot_Count stays 0 in this class, so only the timestamp, down to the second, tells
		// names apart.
		Screenshot_Name = "Screenshot__" + Screenshot_Count + DateTime.Now.ToString("__yyyy-MM-dd__HH-mm-ss") + ".png"; 
		if(File.Exists (Application.persistentDataPath  + "/" + Screenshot_Name)) {
			File.Delete("/private" + Application.persistentDataPath  + "/" + Screenshot_Name);
		}
	}

	#region PUBLIC
	public void GameOver1 () {
		float bonus = 0;
			// The level bonus is a percentage applied at the very end; any level other than Rain,
			// Snow or City gets 0.
			switch (PlayerPrefs.GetString ("Level")) {
			case "Rain":
				bonus = 10;
			break;
			case "Snow" :
				bonus = 20;
			break;
			case "City" :
				bonus = 40;
			break;
			}
		string modeName = theMode.Mode;
		Destroy (nearmiss.gameObject);
		ScoreBoard.text = score.ToString ("F0");
		Destroy (player.audioCarScript.gameObject);
		GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_GAME_OVER", 100.0f, (bool success) => {});
		// Only Endless, Endless2 and Trial post to a mode leaderboard; other modes skip that step.
		switch (mode.Mode) {
		case "Endless":
			GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(Convert.ToInt64(score), "LEADERBOARD_ID_ENDLESS", (bool success) => {});
			break;
		case "Endless2":
			GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(Convert.ToInt64(score), "LEADERBOARD_ID_ENDLESS2", (bool success) => {});
			break;
		case "Trial":
			GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(Convert.ToInt64(score), "LEADERBOARD_ID_TRIAL", (bool success) => {});
			break;
		}
		Time.timeScale = 0;
		Cash.text = Unibiller.GetCurrencyBalance ("Coin").ToString ("F0");

			distance.text = player.distance.ToString("F2");
			float prizeTotal = 0;
			float distancePrizeInt = Mathf.Ceil (player.distance * 12);
			// The distance leaderboard receives distance times 120, which is ten times the coin
			// rate used for the distance prize.
			GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(Convert.ToInt64(player.distance * 120), "LEADERBOARD_ID_DISTANCE", (bool success) => {});
				if (player.distance * 12 >= 1)
				{
					GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_DISTANCE", 100.0f, (bool success) => {});
				}
			prizeTotal += distancePrizeInt;
			distancePrize.text = distancePrizeInt.ToString("F0");
					
			speedAbove100.text = player.speedAbove100.ToString("F2") + "s";
			float bonusspeed = player.speedAbove100 * 5;
			speedAbove100Prize.text = bonusspeed.ToString("F0");
			prizeTotal += bonusspeed;

			nearMiss.text = player.nearMiss.ToString("F0");
			float bonusnear = player.nearMiss * 10;
			nearMissPrize.text = bonusnear.ToString("F0");
			prizeTotal += bonusnear;
		// The prize achievement checks the base sum, before City doubling, the coin doubler or the
		// level bonus.
		if (prizeTotal >= 100) {
			GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_PRIZE", 100.0f, (bool success) => {});
		}
		if (modeName == "City")  {
		prizeTotal += prizeTotal;
		}

		if (Unibiller.GetPurchaseCount ("CoinDoubler") == 1) 
		{
			prizeTotal += prizeTotal;
			}
		// Example: distance 2.5 gives ceil(30) = 30, 4 s above 100 gives 20, and 3 near misses
		// give 30, for a total of 80. City mode doubles this to 160, the doubler makes it 320, and
		// the City level's 40% bonus brings it to 448.
		prizeTotal += prizeTotal * bonus / 100;
		totalPrize.text = prizeTotal.ToString("F0");
			Unibiller.CreditBalance ("Coin", (decimal)prizeTotal);
			Cash.text = Unibiller.GetCurrencyBalance ("Coin").ToString();
			Destroy (decor);
			Destroy (lumina);
			Destroy (lightning1);
			Destroy (particles);
	}
	
	/// <summary>
	/// CaptureScreenshot writes the file under Screenshot_Name; the file appears after the frame
	/// has rendered, not when this call returns.
	/// </summary>
	public void Share() {				
			Application.CaptureScreenshot(Screenshot_Name);
	}

	/// <summary>
	/// Waits for the end of the frame so that ReadPixels copies a finished image of the whole
	/// screen. It then encodes the image as a PNG and writes it to persistentDataPath under the
	/// same name.
	/// </summary>
	IEnumerator ShareCO()
	{
		yield return new WaitForEndOfFrame();
		
		Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels(new Rect(0,0,Screen.width,Screen.height),0,0);
		screenTexture.Apply();		
		
		byte[] dataToSave = screenTexture.EncodeToPNG();
		
		string destination = Path.Combine(Application.persistentDataPath, Screenshot_Name);
		File.WriteAllBytes(destination, dataToSave);		
	}

	void OnApplicationQuit(){
		gav.StopSession ();
	}
	#endregion
}

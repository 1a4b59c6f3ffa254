/*
 * Handles the results-screen buttons. Each one counts toward an interstitial ad, stores the
 * destination scene in PlayerPrefs under "level", resets the time scale, logs an analytics event
 * and loads the "Loading" scene. ShowVideoAd picks between two ad networks at random.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class ResultsManager : MonoBehaviour 
{
    public GoogleAnalyticsV4 gav;
	public void GoToMM()
    {
		// "ShowAd" counts exits from the results screen across sessions. Unless RemoveAds has a
		// purchase count of exactly 1, every third exit tries to show an ad: a stored 2 becomes 3,
		// ShowVideoAd runs, and the counter returns to 0 whether or not an ad was ready.
		int i = PlayerPrefs.GetInt ("ShowAd", 0);
		if(Unibiller.GetPurchaseCount("RemoveAds")!=1)
		{
			i++;
			PlayerPrefs.SetInt ("ShowAd", i);
			if (i >= 3) {
				ShowVideoAd ();
				PlayerPrefs.SetInt ("ShowAd", 0);
			}
		}
		Debug.Log ("i:" + i.ToString ());
		PlayerPrefs.SetString("level","MM");
        // Time.timeScale is global and persists across scene loads, so normal speed is restored
        // before leaving.
        Time.timeScale = 1;
        gav.LogEvent("Game Over", "Main Menu", PlayerPrefs.GetString("level"), 1);
        Application.LoadLevel("Loading");
	}
    public void ShowVideoAd(){

        // Integer Random.Range excludes the upper bound, so show runs from 0 to 98. Values below
        // 49 (49 of the 99) try Unity Ads first and fall back to AppLovin, and the other 50 try
        // AppLovin first. If neither network has an ad ready, nothing is shown.
        int show = Random.Range(0, 99);
        if (show < 49)
        {
            if (Advertisement.IsReady())
            {
                ShowOptions options = new ShowOptions();
                options.resultCallback = result =>
                {
                    if (result == ShowResult.Skipped)
                    {
                    }
                    if (result == ShowResult.Failed)
                    {
                    }
                    if (result == ShowResult.Finished)
                    {
                    }
                };

                Advertisement.Show(null, options);
            }
            else if (AppLovin.HasPreloadedInterstitial())
            {
                AppLovin.ShowInterstitial();
            }
            else
            {
            }
        }
        if (show >= 49)
        {
            if (AppLovin.HasPreloadedInterstitial())
            {
                AppLovin.ShowInterstitial();
            }
            else if (Advertisement.IsReady())
            {
                ShowOptions options = new ShowOptions();
                options.resultCallback = result =>
                {
                    if (result == ShowResult.Skipped)
                    {
                    }
                    if (result == ShowResult.Failed)
                    {
                    }
                    if (result == ShowResult.Finished)
                    {
                    }
                };

                Advertisement.Show(null, options);
            }
            else
            {
            }
        }
    }

	/// <summary>
	/// Same ad counter as GoToMM; only the stored level "Level1" and the logged label differ.
	/// </summary>
	public void PlayAgain()
	{
		int i = PlayerPrefs.GetInt ("ShowAd", 0);
		if(Unibiller.GetPurchaseCount("RemoveAds")!=1)
		{
			i++;
			PlayerPrefs.SetInt ("ShowAd", i);
			if (i >= 3) {
				ShowVideoAd ();
				PlayerPrefs.SetInt ("ShowAd", 0);
			}
		}
		Debug.Log ("i:" + i.ToString ());
		PlayerPrefs.SetString("level","Level1");
		Time.timeScale = 1;
        gav.LogEvent("Game Over", "Restart", PlayerPrefs.GetString("level"), 1);
        Application.LoadLevel("Loading");
	}

	/// <summary>
	/// Same ad counter as GoToMM, with "garaj2" as the stored level.
	/// </summary>
	public void GoToGaraj()
	{
		int i = PlayerPrefs.GetInt ("ShowAd", 0);
		if(Unibiller.GetPurchaseCount("RemoveAds")!=1)
		{
			i++;
			PlayerPrefs.SetInt ("ShowAd", i);
			if (i >= 3) {
				ShowVideoAd ();
				PlayerPrefs.SetInt ("ShowAd", 0);
			}
		}
		Debug.Log ("i:" + i.ToString ());
		PlayerPrefs.SetString("level","garaj2");
		Time.timeScale = 1;
        gav.LogEvent("Game Over", "Garaj", PlayerPrefs.GetString("level"), 1);
        Application.LoadLevel("Loading");
	}
}

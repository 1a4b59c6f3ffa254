using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class FreeCash : MonoBehaviour {
	public ShopManager shop;
	public Text bani;
	private bool leftApp;
	public GoogleAnalyticsV4 gav;
	
	#region PUBLIC
	public void ShowVideoAd() {
		int temp = Random.Range (0, 99);
		if (temp < 49) {
			if (Advertisement.IsReady()) {
				ShowOptions options = new ShowOptions();
				options.resultCallback = (result) =>
				{
					if (result == ShowResult.Failed) {
						gav.LogEvent("FreeCash", "UnityAds", "Failed", temp);
					}
					if (result == ShowResult.Finished) {
						Unibiller.CreditBalance("Coin", 500);
						shop.RefreshMoney(bani);
						gav.LogEvent("FreeCash", "UnityAds", "Rewarded", temp);
					}
					if (result == ShowResult.Skipped) {
						gav.LogEvent("FreeCash", "UnityAds", "Skipped", temp);
					}
				};
				Advertisement.Show(null, options);
			}
			else if(AppLovin.HasPreloadedInterstitial())
			{
				AppLovin.ShowInterstitial();
				Unibiller.CreditBalance("Coin", 500);
				shop.RefreshMoney(bani);
				gav.LogEvent("FreeCash", "Applovin", "Rewarded", temp);
			}
		}
		else if (temp >= 49) {
			if(AppLovin.HasPreloadedInterstitial())
			{
				AppLovin.ShowInterstitial();
				Unibiller.CreditBalance("Coin", 500);
				shop.RefreshMoney(bani);
				gav.LogEvent("FreeCash", "Applovin", "Rewarded", temp);
			}
			else if (Advertisement.IsReady())
			{
				ShowOptions options = new ShowOptions();
				options.resultCallback = (result) =>
				{
					if (result == ShowResult.Failed) {
						gav.LogEvent("FreeCash", "UnityAds", "Failed", temp);
					}
					if (result == ShowResult.Finished) {
						Unibiller.CreditBalance("Coin", 500);
						shop.RefreshMoney(bani);
						gav.LogEvent("FreeCash", "UnityAds", "Rewarded", temp);
					}
					if (result == ShowResult.Skipped) {
						gav.LogEvent("FreeCash", "UnityAds", "Skipped", temp);
					}
				};
				Advertisement.Show(null, options);
			}
		}
	}

	public void OpenSNS(string sns) {
		switch (sns) {
		case "fb":
			if(!PlayerPrefs.HasKey("FB"))
			{
				StartCoroutine(OpenFacebookPage());
				gav.LogEvent("Facebook Page", "Tap", "", 1);
			}
			break;
		case "twitter":
			if(!PlayerPrefs.HasKey("TWITTER"))
			{
				StartCoroutine(OpenTwitterPage());
				gav.LogEvent("Twitter Page", "Tap", "", 1);
			}
			break;
		}	
	}
	#endregion

	#region Events
	void OnApplicationPause (){

			leftApp = true;

	}
	#endregion
	
	#region PRIVATE

	IEnumerator OpenFacebookPage() {		
		#if UNITY_IOS
		Application.OpenURL("fb://page/100000000000000");
		#else
		Application.OpenURL("fb://page/100000000000000");
		#endif
		yield return new WaitForSeconds (1.0f);
		
		if (leftApp) {
			leftApp = false;
		} else {
			Application.OpenURL ("https://www.facebook.com/examplegamepage");
		}
		// Credit the player if we have not done so, already.

		Unibiller.CreditBalance("Coin", 1000);
		PlayerPrefs.SetInt("FB",1);
		shop.RefreshMoney (bani);
	}

	IEnumerator OpenTwitterPage() {		
		#if UNITY_IOS
		Application.OpenURL("twitter://user?user_id=1000000000");
		#else
		Application.OpenURL("twitter://user?user_id=1000000000");
		#endif
		yield return new WaitForSeconds (1.0f);
		
		if (leftApp) {
			leftApp = false;
		} else {
			Application.OpenURL ("https://twitter.com/examplegamestudio");
		}
		// Credit the player if we have not done so, already.

		Unibiller.CreditBalance("Coin", 1000);
		PlayerPrefs.SetInt("TWITTER",1);
		shop.RefreshMoney (bani);
	}
	#endregion
}

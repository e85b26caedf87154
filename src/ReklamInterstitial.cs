using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Sits on Gamelog. Reklamlar shows the loaded interstitial, if there is one, and asks for the next.
/// </summary>
public class ReklamInterstitial : MonoBehaviour {
	public string adUnitId;
	InterstitialAd interstitial;

	void Start () {
		RequestInterstitial ();
	}

	void RequestInterstitial () {
		interstitial = new InterstitialAd (adUnitId);
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}

	public void Reklamlar () {
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		}
		RequestInterstitial ();
	}
}

// Stand-in for the Google Mobile Ads plugin's interstitial ad: no ad service is reached. It loads at
// once, and showing it logs that an ad was shown.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			loaded = false;
			Debug.Log("Interstitial ad shown: " + adUnitId);
		}
	}
}

// Stand-in for the Google Mobile Ads plugin's load-failure event data, which IBannerClient names.
using System;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}
}

using System;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Enum representing the ad's possible onscreen positions.
	/// </summary>
	public enum AdPosition
	{
		/// <summary>
		/// Fixed screen anchor passed to CreateBannerView.
		/// </summary>
		Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight
	}

}

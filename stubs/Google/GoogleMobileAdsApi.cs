// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): the types the ad client interfaces name.
using System;

namespace GoogleMobileAds.Api
{
	/// <summary>An ad request (no targeting options are used).</summary>
	public class AdRequest
	{
	}

	/// <summary>Raised when an ad fails to load.</summary>
	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	/// <summary>Raised when a custom native template ad has loaded.</summary>
	public class CustomNativeEventArgs : EventArgs
	{
	}
}

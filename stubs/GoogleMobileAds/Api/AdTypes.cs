// Stand-in for the ad SDK's types that IAdLoaderClient names: empty, as nothing calls a member.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest { }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }
}

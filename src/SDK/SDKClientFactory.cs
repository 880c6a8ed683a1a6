/*
 * Chooses the platform implementations: it always returns the Android SDK client and an Android
 * interstitial client wired to the given listener.
 */
using SDK.Api;
using SDK.Common;

namespace SDK
{
	class SDKClientFactory
	{
		public SDKClientFactory ()
		{
		}
			
		internal static SDK.Common.SDKClient GetISDKClient() {
			return new SDK.Android.AndroidSDKClient();
		}

		internal static SDK.Common.IntertitialAdClient GetIAdClient(IAdListener listener) {
			return new SDK.Android.AndroidInterstitialAdClient(listener);
		}
	}
}

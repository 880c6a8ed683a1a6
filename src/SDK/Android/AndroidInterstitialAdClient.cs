/*
 * Android interstitial client. The constructor fetches the current Unity activity and the Java
 * classes named in Utils. Each method passes its param and the activity to a static Java method.
 * setAdListener wraps the listener in an AdListener proxy so native callbacks reach it.
 */
using UnityEngine;

namespace SDK.Android
{
	internal class AndroidInterstitialAdClient : SDK.Common.IntertitialAdClient
	{
		private AndroidJavaObject activity;
		private AndroidJavaClass action;
		private AndroidJavaClass iAds;
		private SDK.Common.IAdListener listener;

		public AndroidInterstitialAdClient (SDK.Common.IAdListener listener)
		{
			this.listener = listener;
			AndroidJavaClass unityClass = new AndroidJavaClass (Utils.UnityActivityClassName);
			activity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
			action = new AndroidJavaClass(Utils.ActionClassName);
			iAds = new AndroidJavaClass(Utils.IAdsClassName);
		}

		public void setAdListener () 
		{
			iAds.CallStatic ("setAdsListener", new AdListener (listener));
		}

		public void loadAds (string param)
		{
			iAds.CallStatic ("loadAds", param, activity);
		}

		public void loadAndShowAds (string param)
		{
			iAds.CallStatic ("loadAndShowAds", param, activity);
		}

		public void showAds (string param)
		{
			iAds.CallStatic ("showAds", param, activity);
		}

		public void showTest (string str)
		{
			// Goes through the action class rather than the ads class, with the activity before
			// the text.
			action.CallStatic ("showTest", activity, str);
		}
	}
}

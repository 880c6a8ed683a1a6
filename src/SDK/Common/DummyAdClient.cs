/*
 * Interstitial client that only logs each call to the Unity console. It stores the listener but
 * never calls it, so no load, error or dismiss events reach InterstitialAdControl through it.
 */
using System.Runtime.CompilerServices;

namespace SDK.Common
{
	class DummyAdClient : IntertitialAdClient
	{
		private IAdListener listener;

		public DummyAdClient (IAdListener listener)
		{
			this.listener = listener;
			UnityEngine.Debug.Log ("Created DummyAdClient");
		}

		public void setAdListener () 
		{
			UnityEngine.Debug.Log ("Dummy set ads listener");
		}

		public void loadAds (string param)
		{
			UnityEngine.Debug.Log ("Dummy load ad with activity, param = " + param);
		}

		public void loadAndShowAds (string param)
		{
			UnityEngine.Debug.Log ("Dummy load & show ad with activity, param = " + param);
		}

		public void showAds (string param)
		{
			UnityEngine.Debug.Log ("Dummy show ad with activity, param = " + param);
		}

		public void showTest (string str)
		{
			UnityEngine.Debug.Log ("Dummy " + str);
		}
	}
}

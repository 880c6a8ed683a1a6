/*
 * Declares interstitial ad calls to set the listener, load, load and show, show, and run a test.
 */
using UnityEngine;
namespace SDK.Common
{
	internal interface IntertitialAdClient
	{
		void setAdListener ();
		void loadAds (string param);
		void loadAndShowAds (string param);
		void showAds (string param);
		void showTest (string str);

	}
}

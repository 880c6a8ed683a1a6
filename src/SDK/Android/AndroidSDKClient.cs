/*
 * Android SDK client that caches the current Unity activity and the action class. It passes the
 * activity along with the app id to the static start method, or with the text to showTest.
 */
using UnityEngine;

namespace SDK.Android
{
	internal class AndroidSDKClient : SDK.Common.SDKClient
	{
		private AndroidJavaObject activity;
		private AndroidJavaClass action;

		public AndroidSDKClient ()
		{
			AndroidJavaClass unityClass = new AndroidJavaClass(Utils.UnityActivityClassName);
			activity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
			action = new AndroidJavaClass(Utils.ActionClassName);
		}

		public void startSDK (string app_id) 
		{
			action.CallStatic ("start", activity, app_id);
		}

		public void showTest (string str)
		{
			action.CallStatic ("showTest", activity, str);
		}
	}
}

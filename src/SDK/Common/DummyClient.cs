/*
 * SDK client that only logs to the Unity console: its creation, startSDK without the app id, and
 * the showTest text.
 */
using SDK.Api;
using SDK.Common;

namespace SDK.Common
{
	class DummyClient : SDKClient
	{
		public DummyClient ()
		{
			UnityEngine.Debug.Log ("Created DummyClient");
		}

		public void startSDK (string app_id) 
		{
			UnityEngine.Debug.Log ("Dummy start SDK");
		}

		public void showTest (string str)
		{
			UnityEngine.Debug.Log ("Dummy " + str);
		}
	}
}

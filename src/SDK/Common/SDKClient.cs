/*
 * Declares an SDK client that is started with an app id and has a test call.
 */
using UnityEngine;
namespace SDK.Common
{
	internal interface SDKClient
	{
		void startSDK (string app_id);
		void showTest (string str);

	}
}

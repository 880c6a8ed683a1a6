/*
 * Fully qualified Java class names the Android clients use to find the activity holder, the action
 * class, the ads class and the listener interface.
 */
using System;

namespace SDK.Android
{
	internal class Utils
	{
		public const string ActionClassName = "com.chikad.Action";
		public const string IAdsClassName = "com.chikad.m.IAds";
		public const string UnityAdsListenerClassName = "com.chikad.m.OnAdsListener";
		public const string UnityActivityClassName = "com.unity3d.player.UnityPlayer";

		public Utils ()
		{
		}
	}
}

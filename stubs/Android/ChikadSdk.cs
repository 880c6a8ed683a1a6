// Stand-in for the Android ad SDK's Java classes named in src/SDK/Android/Utils.cs, as C# classes of
// the Java names, reached through AndroidJavaClass: a device and an ad service, plain. No ad is
// fetched; the listener hears back on a later frame, never inside the call.
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static object currentActivity = "UnityPlayerActivity";
	}
}

namespace com.chikad
{
	public class Action
	{
		// The stand-in's own record of the app ids the SDK was started with.
		public static readonly List<string> started = new List<string>();

		public static void start(object activity, string appId) { started.Add(appId); }

		// A toast on a device.
		public static void showTest(object activity, string text) { Debug.Log(text); }

		internal static void Reset()
		{
			started.Clear();
			m.IAds.Reset();
		}
	}
}

namespace com.chikad.m
{
	public class IAds
	{
		static AndroidJavaProxy listener;
		static readonly HashSet<string> loaded = new HashSet<string>();

		public static void setAdsListener(AndroidJavaProxy proxy) { listener = proxy; }

		public static void loadAds(string placement, object activity)
		{
			bool ok = Action.started.Count > 0;
			if (ok) loaded.Add(placement);
			Answer(ok ? "onLoaded" : "onError", placement);
		}

		// A loaded placement is shown and closed.
		public static void showAds(string placement, object activity)
		{
			Answer(loaded.Remove(placement) ? "onDismissed" : "onError", placement);
		}

		public static void loadAndShowAds(string placement, object activity)
		{
			loadAds(placement, activity);
			showAds(placement, activity);
		}

		static void Answer(string method, string placement)
		{
			Engine.Later(() => listener?.Invoke(method, new object[] { placement }));
		}

		internal static void Reset()
		{
			listener = null;
			loaded.Clear();
		}
	}
}

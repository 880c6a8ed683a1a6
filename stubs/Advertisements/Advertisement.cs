// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service, plain: no video is shown; the
// viewer's outcome is Finished unless a test has set another.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static bool initialized;

		// The stand-in's own: how the viewer leaves the next video.
		public static ShowResult outcome = ShowResult.Finished;

		public static bool isSupported { get { return true; } }
		public static void Initialize(string gameId) { initialized = true; }
		public static bool IsReady() { return initialized; }
		public static void Show(string placementId, ShowOptions options) { options?.resultCallback?.Invoke(outcome); }

		internal static void Reset()
		{
			initialized = false;
			outcome = ShowResult.Finished;
		}
	}
}

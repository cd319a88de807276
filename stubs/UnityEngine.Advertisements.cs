// Stand-in for Unity Ads (UnityEngine.Advertisements). No ad is ever ready unless a test's own call
// to SetReadyForTest makes one ready and picks how it ends.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool ready;
		static ShowResult outcome;

		/// <summary>For tests only: the next ad is ready and ends with the given result.</summary>
		public static void SetReadyForTest(ShowResult result) { ready = true; outcome = result; }

		public static bool IsReady() { return ready; }
		public static bool IsReady(string placementId) { return ready; }
		public static void Show() { Show(null, null); }

		public static void Show(string placementId, ShowOptions options)
		{
			if (!ready) { options?.resultCallback?.Invoke(ShowResult.Failed); return; }
			ready = false;
			options?.resultCallback?.Invoke(outcome);
		}
	}
}

// Stand-in for the Unity Ads plug-in: the video "plays" at once and reports Finished, unless a
// test has set another result or made it not ready.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool isReady = true;
		public static ShowResult result = ShowResult.Finished;

		public static bool IsReady (string placementId) { return isReady; }
		public static void Show (string placementId, ShowOptions showOptions) {
			Debug.Log ("[Unity Ads] video " + placementId + ": " + result);
			showOptions.resultCallback (result);
		}
	}
}

// Stand-in for Unity Ads (UnityEngine.Advertisements): always ready, and every video is watched to the end.
using System;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool isSupported { get { return true; } }

		public static bool isShowing { get { return false; } }

		public static bool IsReady () {
			return true;
		}

		public static void Show (string placementId, ShowOptions options) {
			if (options != null && options.resultCallback != null)
				options.resultCallback (ShowResult.Finished);
		}
	}

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public enum ShowResult { Failed, Skipped, Finished }
}

// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network, it only says what it shows.
namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		static bool initialized = false;
		// Set by a test to have no ad ready.
		public static bool noFill = false;

		public static void Initialize (string gameId, bool testMode)
		{
			initialized = true;
		}

		public static bool IsReady (string placementId = null)
		{
			return initialized && !noFill;
		}

		public static void Show ()
		{
			Debug.Log ("Unity Ads: video shown");
		}

		public static void Show (string placementId, ShowOptions options)
		{
			Debug.Log ("Unity Ads: " + placementId + " shown to the end");
			options.resultCallback (ShowResult.Finished);
		}
	}
}

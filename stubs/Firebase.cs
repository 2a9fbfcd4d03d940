// Stand-in for the Firebase SDK (Firebase, Firebase.Analytics): no service, it keeps and says
// the analytics setting.
using System.Threading.Tasks;

namespace Firebase {
	public enum DependencyStatus { Available, UnavailableOther }

	public class FirebaseApp {
		public static Task<DependencyStatus> CheckAndFixDependenciesAsync ()
		{
			return Task.FromResult (DependencyStatus.Available);
		}
	}
}

namespace Firebase.Analytics {
	public static class FirebaseAnalytics {
		public static bool collectionEnabled = false;

		public static void SetAnalyticsCollectionEnabled (bool enabled)
		{
			collectionEnabled = enabled;
			UnityEngine.Debug.Log ("Firebase: analytics collection " + (enabled ? "enabled" : "disabled"));
		}
	}
}

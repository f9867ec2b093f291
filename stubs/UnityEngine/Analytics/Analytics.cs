// Stand-in for Unity Analytics (UnityEngine.Analytics): events are not sent anywhere.
using System.Collections.Generic;

namespace UnityEngine.Analytics {
	public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled }

	public static class Analytics {
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) { return AnalyticsResult.AnalyticsDisabled; }
	}
}

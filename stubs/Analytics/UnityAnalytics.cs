// Stand-in for Unity Analytics: records each custom event to standard output.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Cloud.Analytics {
	public enum AnalyticsResult { Ok }

	public static class UnityAnalytics {
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			Console.WriteLine("[UnityAnalytics] " + customEventName + " " + DeltaDNA.DDNA.Format(eventData));
			return AnalyticsResult.Ok;
		}
	}
}

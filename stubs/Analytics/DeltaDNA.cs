// Stand-in for the DeltaDNA analytics SDK: records each event to standard output.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeltaDNA {
	public class EventBuilder {
		public readonly Dictionary<string, object> Params = new Dictionary<string, object>();

		public EventBuilder AddParam(string key, object value) {
			Params[key] = value;
			return this;
		}
	}

	public class DDNA {
		static DDNA instance;
		public static DDNA Instance { get { if (instance == null) { instance = new DDNA(); } return instance; } }

		public void RecordEvent(string eventName) { RecordEvent(eventName, new Dictionary<string, object>()); }
		public void RecordEvent(string eventName, EventBuilder eventParams) { RecordEvent(eventName, eventParams.Params); }
		/// <summary>
		/// This only writes a line, while the SDK queues the event for upload to its Collect
		/// service.
		/// </summary>
		public void RecordEvent(string eventName, Dictionary<string, object> eventParams) {
			Console.WriteLine("[DeltaDNA] " + eventName + " " + Format(eventParams));
		}

		internal static string Format(IDictionary<string, object> data) {
			return "{" + String.Join(", ", (data ?? new Dictionary<string, object>()).Select(p => p.Key + "=" + p.Value)) + "}";
		}
	}
}

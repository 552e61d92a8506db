// Stand-in for the mobile services plug-in's singleton base (SA_Singleton, SA.Common.Models) and its local player setting.
using System;

public class SA_Singleton<T> where T : class, new() {
	static T instance;
	public static T Instance { get { if (instance == null) { instance = new T(); } return instance; } }
}

namespace SA.Common.Models {
	public class SA_Singleton<T> : global::SA_Singleton<T> where T : class, new() {}
}

public static class LocalPlayer {
	public static string Id {
		get {
			string id = Environment.GetEnvironmentVariable("PLAYER_AUTH_ID");
			return String.IsNullOrEmpty(id) ? "local-player" : id;
		}
	}
}

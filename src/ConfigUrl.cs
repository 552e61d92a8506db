/*
 * Holds the server addresses. ServerURL is resolved once, when the type is first used, and always
 * ends with "/". The other addresses are rebuilt from ServerURL on every read, so SetServerURL
 * changes them all at once.
 */
using System;

public class ConfigUrl {

	// The game server's base address (the chat server's too), from the GAME_SERVER_URL setting (environment variable).
	public static string ServerURL = GetServerSetting();
	/// <summary>
	/// MatchURL is a plain field that is computed once. It relies on ServerURL being initialised
	/// first, which the textual order of the static initialisers ensures, and SetServerURL has to
	/// set it again.
	/// </summary>
	public static string MatchURL = ServerURL + "matchfiles/";

	public static string ActionURL	{ get { return ServerURL + "code_v12/actionrequest.php"; } }
	public static string LoginURL	{ get { return ServerURL + "code_v12/loginrequest.php"; } }
	public static string AssetURL	{ get { return ServerURL + "assets/"; } }
	public static string AboutURL	{ get { return ServerURL + "about/"; } }
	public static string ChatURL	{ get { return ServerURL + "chat/"; } }

	static string GetServerSetting() {
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (String.IsNullOrEmpty(url)) { url = "http://127.0.0.1:8080/"; }
		// For example, "host:9000" becomes "host:9000/", so the appended paths join without a
		// missing slash.
		return url.EndsWith("/") ? url : url + "/";
	}

	public static void SetServerURL(string url) {
		ServerURL = url.EndsWith("/") ? url : url + "/";
		MatchURL = ServerURL + "matchfiles/";
	}

	public static void SetMatchURL(string url) {
		// The value is stored as given, with no slash added. A later SetServerURL overwrites it.
		MatchURL = url;
	}
}

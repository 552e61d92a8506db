// Stands in for NGUI: Localization. No language file is loaded, so a key is its own text, as NGUI answers for a missing key.
public static class Localization
{
	public static string Get(string key) { return key; }
	public static bool Exists(string key) { return false; }
}

/*
 * Holds the help entries, parsed from JSON text given to SetTextData when first needed, as a flat
 * list in tree order. level gives each entry's depth, and index is its array position, assigned at
 * parse time. Reset clears both the parsed data and the text; Dispose clears only the parsed data.
 */
using System.Collections.Generic;

public class HelpData {

	private static HelpData[] Data;
	private static string TextData;

	public string name;
	public int level;
	public string title;
	public string prefab;
	public string scene;
	public string submenu;
	public int index;

	public static void Reset() {
		Data = null;
		TextData = string.Empty;
	}

	public static void SetTextData(string text) {
		TextData = text;
	}

	public static HelpData[] GetData() {
		if (Data == null) {
			Data = Newtonsoft.Json.JsonConvert.DeserializeObject<HelpData[]>(TextData);

			for (int i = 0; i < Data.Length; i++) {
				Data[i].index = i;
			}
		}

		return Data;
	}

	public static HelpData GetHelp(int index) {
		if (Data == null) {
			GetData();
		}

		return Data[index];
	}

	public static void Dispose() {
		Data = null;
	}

	public static List<HelpData> GetChildrens(int index) {
		int level = Data[index].level + 1;
		List<HelpData> childs = new List<HelpData>();

		// Children are the entries exactly one level deeper that come before the next entry at or
		// above this level. For levels 1, 2, 3, 2, 1, the children of entry 0 are entries 1 and 3.
		for (int i = index + 1; i < Data.Length; i++) {
			HelpData helpData = Data[i];
			if (helpData.level < level) {
				break;
			}
			if (helpData.level == level) {
				childs.Add(helpData);
			}
		}

		return childs;
	}

	public static string GetTitle(string prefabName) {
		if (Data == null) {
			GetData();
		}

		for (int i = 0; i < Data.Length; i++) {
			if (Data[i].prefab.Equals(prefabName)) {
				return Data[i].title;
			}
		}

		return string.Empty;
	}

	public static string GetTitle(int index) {
		if (Data == null) {
			GetData();
		}

		return Data[index].title;
	}
}

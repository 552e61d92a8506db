/*
 * Logs the name of each UILocalize on this object or any descendant, inactive ones included,
 * between two warning banners; scriptType selects which search searchComponents runs.
 */
using UnityEngine;

public class UtilComponentFinder : MonoBehaviour {

	public enum ScriptTypes {
		UILocalize
	}

	public ScriptTypes scriptType = ScriptTypes.UILocalize;

	public void searchComponents () {
		switch (scriptType) {
		case ScriptTypes.UILocalize :
			searchUILocalize();
			break;

		default:
			Debug.LogError("Unknown Type");
			break;
		}
	}

	private void searchUILocalize () {

		Debug.LogWarning("==== Searching : UILocalize ====");

		foreach (UILocalize tempLabel in this.transform.GetComponentsInChildren<UILocalize>(true)) {
			// Passing the component as context lets a click on the log entry select its object.
			Debug.Log(tempLabel.name, tempLabel);
		}
		
		Debug.LogWarning("==== Search Ended ====");
	}
}

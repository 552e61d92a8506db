/*
 * Hosts one help page. generateContent instantiates the prefab named by the entry at contentIndex
 * under this object, or the navigation page when contentIndex is -1, and initializes it with the
 * submenu links. disposeContent destroys that page.
 */
using UnityEngine;

public class HelpMenu : MonoBehaviour {

	public SubMenuMain subMenuMain;
	public SubMenuItem subMenuNext;

	[HideInInspector]
	public int contentIndex;

	private HelpContent content;

	public void disposeContent() {
		Destroy(content.gameObject);
		content = null;
	}

	public HelpContent generateContent() {
		string prefabName = string.Empty;
		if (contentIndex != -1) {
			HelpData data = HelpData.GetHelp(contentIndex);
			prefabName = "00 Prefab/Help Contents/" + data.prefab;
		} else {
			prefabName = "00 Prefab/Help Contents/Help Content - Navigation";
		}

		GameObject newObj = UtilGeneral.ShowPrefab(prefabName, transform);
		content = newObj.GetComponent<HelpContent>();
		content.GetComponent<HelpContent>().initialize(subMenuMain, subMenuNext, contentIndex);
		content.gameObject.SetActive(true);
		
		return content;
	}
}

using UnityEngine;

// One submenu of a screen: its title, the submenu it opens from, and the footer action it offers
// (actionName is the localized label, actionCallback the screen method the action button calls).
public class SubMenuItem : MonoBehaviour {
	public string subMenuName;
	public SubMenuItem prevSubMenu;
	public string actionName;
	public string actionCallback;
}

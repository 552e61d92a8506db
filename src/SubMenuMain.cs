using System.Collections.Generic;
using UnityEngine;

// The submenu header of a screen: starts the SubMenuManager path at the screen's main submenu and
// shows the title of each level of the path.
public class SubMenuMain : MonoBehaviour {
	private static SubMenuMain Instance;
	private SubMenuMain previous;

	public SubMenuItem mainSubMenu;
	public List<UILabel> indicatorLabels;

	public static SubMenuMain GetThis() {
		return Instance;
	}

	// a popup with its own submenus (help) takes over while open and gives the screen's back
	void Awake() {
		previous = Instance;
		Instance = this;

		SubMenuManager manager = SubMenuManager.GetInstance();
		manager.clearSubMenu();
		manager.addSubMenu(mainSubMenu);
		adjustSubMenuIndicator();
	}

	void OnDestroy() {
		if (Instance == this) {
			Instance = previous;
		}
	}

	public void adjustSubMenuIndicator() {
		SubMenuItem current = SubMenuManager.GetInstance().getCurrentSubMenu();
		adjustSubMenuIndicator(current != null ? current.subMenuName : string.Empty);
	}

	public void adjustSubMenuIndicator(string subMenuName) {
		List<SubMenuItem> path = SubMenuManager.GetInstance().getSubMenuList();
		int last = path.Count - 1;

		for (int i = 0; i < indicatorLabels.Count; i++) {
			bool shown = i <= last;
			indicatorLabels[i].gameObject.SetActive(shown);
			if (shown) {
				string name = (i == last) ? subMenuName : path[i].subMenuName;
				indicatorLabels[i].text = string.IsNullOrEmpty(name) ? string.Empty : Localization.Get(name);
			}
		}
	}
}

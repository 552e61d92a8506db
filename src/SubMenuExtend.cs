using System.Collections.Generic;
using UnityEngine;

// A block of the header shown only while one of its submenus is the current one.
public class SubMenuExtend : MonoBehaviour {
	public List<SubMenuItem> subMenus;

	public void adjustToggle(SubMenuItem currSubmenu) {
		gameObject.SetActive(subMenus.Contains(currSubmenu));
	}
}

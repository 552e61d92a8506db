/*
 * Keeps the active submenu path as a list used as a stack, with the root first and the shown
 * submenu last. activeSubMenu rebuilds the whole path by following prevSubMenu links from the
 * chosen item. gotoSubMenuLevel cuts it back to a given depth. Both show and hide the matching
 * GameObjects and report the new top item to one registered callback. A single shared instance
 * holds this state, and ChangeInstance can replace it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SubMenuManager {
	public delegate void OnSubmenuChange(SubMenuItem currSubmenu);

	private static SubMenuManager Instance = null;
	
	private List<SubMenuItem> submenuList = new List<SubMenuItem>();

	Component onChangeCaller;
	OnSubmenuChange onChangeCallback;

	public SubMenuManager() {
	}

	public static SubMenuManager GetInstance() {
		if (Instance == null) {
			Instance = new SubMenuManager();
		}
		return Instance;
	}

	public static void Destroy() {
		Instance = null;
	}

	public static void ChangeInstance(SubMenuManager manager) {
		Instance = manager;
	}

	/// <summary>
	/// Calls the new callback at once with the top item, so a late subscriber still sees the
	/// current submenu.
	/// </summary>
	public void setOnSubmenuChangeCallback(Component caller, OnSubmenuChange callback) {
		this.onChangeCaller = caller;
		this.onChangeCallback = callback;
		if (submenuList.Count > 0) {
			onChangeCallback(submenuList[submenuList.Count - 1]);
		}
	}

	private void setCurrentSubMenu(SubMenuItem item) {
		// Replaces the top entry and needs a non-empty list.
		this.submenuList[submenuList.Count - 1] = item;
	}

	private void pushSubMenu(SubMenuItem item) {
		submenuList.Add(item);
	}

	/// <summary>
	/// Recurses to the root before pushing, so C→B→A (prev links) yields [A, B, C].
	/// </summary>
	private void pushRecursive(SubMenuItem item) {
		if (item.prevSubMenu != null) {
			pushRecursive(item.prevSubMenu);
		}
		this.pushSubMenu(item);
	}

	private SubMenuItem popSubMenu() {
		if (this.submenuList.Count == 0) {
			return null;
		}

		SubMenuItem subMenu = this.submenuList[submenuList.Count - 1];
		this.submenuList.RemoveAt (this.submenuList.Count - 1);
		return subMenu;
	}

	public void clearSubMenu() {
		this.submenuList.Clear ();
	}

	public List<SubMenuItem> getSubMenuList() {
		// The live list is returned, so changes made by the caller alter the stack itself.
		return this.submenuList;
	}

	private void activateObject(GameObject obj, bool forward) {
		obj.SetActive(true);
	}

	private void deactivateObject(GameObject obj, bool forward) {
		obj.SetActive(false);
	}

	public void deactiveCurrentSubmenu(bool forward) {
		SubMenuItem current = this.getCurrentSubMenu();
		if (current != null) {
			this.deactivateObject(current.gameObject, forward);
		}
	}

	public SubMenuItem getCurrentSubMenu() {
		if (this.submenuList.Count == 0) {
			return null;
		}
		return this.submenuList[submenuList.Count - 1];
	}

	public int getSubMenuLevel() {
		return this.submenuList.Count;
	}

	public void activeSubMenu(SubMenuItem item) {
		// Reselecting the current submenu does nothing: no hide, no rebuild and no callback.
		if (item == this.getCurrentSubMenu()) {
			return;
		}

		// Deactive current submenu
		this.deactiveCurrentSubmenu(true);

		// Foward animation
		this.activateObject(item.gameObject, true);

		// Clear submenu
		this.clearSubMenu();

		// Push submenu
		this.pushRecursive(item);

		// Call the change callback
		if (this.onChangeCaller != null && this.onChangeCallback != null) {
			this.onChangeCallback(item);
		}
	}

	public void activeSubMenu(MonoBehaviour obj, SubMenuMain subMenuMain) {
		// Needs a SubMenuItem on the same GameObject as obj.
		SubMenuItem itemObj = obj.GetComponent<SubMenuItem>();
		this.activeSubMenu(itemObj);

		// Adjust submenu indicator position
		subMenuMain.adjustSubMenuIndicator(itemObj.subMenuName);
	}

	public void addSubMenu(SubMenuItem item) {
		if (item == this.getCurrentSubMenu()) {
			return;
		}

		// Adds an entry without activating any object or calling the callback.
		this.pushSubMenu(item);
	}

	/// <summary>
	/// level is a 1-based depth. Example: [A, B, C] with level 1 hides C, keeps [A], shows A and
	/// reports A. A level at or above the current count changes nothing.
	/// </summary>
	public void gotoSubMenuLevel(int level) {
		// Get current max submenu level
		int maxLevel = this.getSubMenuLevel();
		if (maxLevel <= level) {
			return;
		}
	
		// Deactive current submenu
		this.deactiveCurrentSubmenu(false);

		// Activate target submenu back level
		SubMenuItem target = this.submenuList[level-1];

		// Truncate submenu
		this.submenuList.RemoveRange(level, this.submenuList.Count - level);

		// Activate the submenu
		this.activateObject(target.gameObject, false);

		// Call the change callback
		if (this.onChangeCaller != null && this.onChangeCallback != null) {
			this.onChangeCallback(target);
		}
	}
}

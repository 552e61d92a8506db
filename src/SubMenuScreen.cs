using UnityEngine;

// Base of a screen whose footer action follows its current submenu: the footer shows the submenu's
// action name, and the action calls the screen method that the submenu names for it.
public class SubMenuScreen : MonoBehaviour {

	public GeneralFooter footer;

	private SubMenuItem currSubmenu;

	public virtual void onSubmenuChange(SubMenuItem currSubmenu) {
		this.currSubmenu = currSubmenu;
		if (string.IsNullOrEmpty(currSubmenu.actionName)) {
			footer.hideAction();
		} else {
			footer.showActionLocalize(currSubmenu.actionName, null);
		}
	}

	public void doAction() {
		if (currSubmenu != null && !string.IsNullOrEmpty(currSubmenu.actionCallback)) {
			SendMessage(currSubmenu.actionCallback);
		}
	}
}

/*
 * Opens a submenu through the SubMenuManager singleton and then moves the SubMenuMain indicator to
 * that submenu's name. References are fetched lazily, so Go works even if it runs before Start.
 * The static Go does the same for any SubMenuItem.
 */
using UnityEngine;

public class ChangeSubMenu : MonoBehaviour {

    public SubMenuItem changeToSubMenu;

    private SubMenuManager submenuManager;
    private SubMenuMain subMenuMain;

	// Use this for initialization
	private void Start () {
        if (submenuManager == null)
        {
            this.initialize();
        }
	}
	
	// Update is called once per frame
	private void Update () {
	
	}

    private void initialize()
    {
        submenuManager = SubMenuManager.GetInstance();
        if (subMenuMain == null)
        {
            subMenuMain = SubMenuMain.GetThis();
        }
    }

	/// <summary>
	/// The null check is needed because a button can call Go before Start has run.
	/// </summary>
	public void Go() {
        if (submenuManager == null)
        {
            this.initialize();
        }

        submenuManager.activeSubMenu(changeToSubMenu);
        subMenuMain.adjustSubMenuIndicator(changeToSubMenu.subMenuName);
    }

    public static void Go(SubMenuItem item)
    {
        SubMenuManager.GetInstance().activeSubMenu(item);
        SubMenuMain.GetThis().adjustSubMenuIndicator(item.subMenuName);
    }
}

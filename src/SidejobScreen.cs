/*
 * Links the side job menu and footer; on Start it looks up the submenu singletons, registers
 * onSubmenuChange as the submenu-change callback, and hides the footer's action.
 */
using UnityEngine;

public class SidejobScreen : MonoBehaviour
{
    public SidejobMenuMain menuMain;

    public GeneralFooter footer;



    [HideInInspector]
    public SubMenuManager submenuManager;
    [HideInInspector]
    public SubMenuMain subMenuMain;

    private string actionCallbackName;

    // Use this for initialization
    void Start()
    {
        submenuManager = SubMenuManager.GetInstance();
        subMenuMain = SubMenuMain.GetThis();
        submenuManager.setOnSubmenuChangeCallback(this, onSubmenuChange);
        
        footer.hideAction();
    }

    public void onSubmenuChange(SubMenuItem currSubmenu)
    {
    }
}

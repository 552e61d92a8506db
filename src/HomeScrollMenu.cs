/*
 * Tags one home page with the menu it shows, its header toggle and its notification badge, and
 * holds the layout constants HomeScreen uses to place pages and toggles.
 */
using UnityEngine;

public class HomeScrollMenu : MonoBehaviour
{
	public enum Menu
	{
		NONE = 0,
		FAME,
		COMPETITION,
		MATCH,
		ACTIVITY,
		OTHERS
	}

	//--------------------------------------------------------
	public const float MENU_X_LEFT = -750f;
	public const float MENU_X_INTERVAL = +992;
	public const float HEADER_X_RIGHT = +256;
	public const float HEADER_X_INTERVAL = -65f;
	public const float HEADER_Y = -31f;
	//--------------------------------------------------------
	public Menu currMenu;
	public UIToggle toggleMenu;
	public GameObject toggleNotif;
}

/*
 * Loads the help text into HelpData on Awake and disposes it on destroy. ShowHelp opens the popup,
 * each submenu change rebuilds the content of the chosen HelpMenu, and the navigation page opens
 * topic pages through chainOpen.
 */
using UnityEngine;

// The help popup: a submenu path of help pages (HelpMenu items), the first one being the navigation
// tree. It runs its own SubMenuManager while open and gives the screen's one back when closed.
public class HelpPopup : MonoBehaviour {

	public TextAsset helpText;
	public SubMenuMain subMenuMain;
	public HelpMenu menuNavigation;
	public UIButton viewButton;

	/// <summary>
	/// Non-null while a popup is open, so a second ShowHelp call does nothing; Reset clears it
	/// without restoring the manager.
	/// </summary>
	private static SubMenuManager ScreenManager;

	private HelpMenu activeMenu;

	public static void Reset() {
		ScreenManager = null;
	}

	public static void ShowHelp() {
		if (ScreenManager != null) {
			return;
		}

		ScreenManager = SubMenuManager.GetInstance();
		SubMenuManager.ChangeInstance(new SubMenuManager());
		UtilGeneral.ShowPrefab(ConstPrefab.HELP);
	}

	void Awake() {
		HelpData.SetTextData(helpText.text);
		menuNavigation.contentIndex = -1;
	}

	void Start() {
		// Registered on the popup's own manager, which ShowHelp installed before the prefab was
		// shown.
		SubMenuManager.GetInstance().setOnSubmenuChangeCallback(this, onSubmenuChange);
	}

	void OnDestroy() {
		HelpData.Dispose();
		if (ScreenManager != null) {
			SubMenuManager.ChangeInstance(ScreenManager);
			ScreenManager = null;
		}
	}

	private void onSubmenuChange(SubMenuItem item) {
		if (activeMenu != null) {
			activeMenu.disposeContent();
		}

		activeMenu = item.GetComponent<HelpMenu>();
		HelpContent content = activeMenu.generateContent();

		HelpNavigation navigation = content as HelpNavigation;
		if (navigation != null) {
			navigation.initializeNavigation(this);
			navigation.setViewButton(viewButton);
		}
	}

	/// <summary>
	/// Every topic reuses the single menu after the navigation page, rewriting its index and title
	/// before it is activated.
	/// </summary>
	public void chainOpen(int contentIndex) {
		SubMenuItem next = menuNavigation.subMenuNext;
		next.GetComponent<HelpMenu>().contentIndex = contentIndex;
		next.subMenuName = HelpData.GetTitle(contentIndex);

		SubMenuManager.GetInstance().activeSubMenu(next);
		subMenuMain.adjustSubMenuIndicator();
	}

	public void close() {
		gameObject.SetActive(false);
		Destroy(gameObject);
	}
}

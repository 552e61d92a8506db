// The scene table's layouts: what a scene file holds beside its root scripts (a screen's sub-menu header, each
// sub-menu's title, the sub-menu it opens from and its footer action, which sub-menus start hidden). Scene data,
// as Unity's scene files would hold it; the game's code in src/ reads it.
using UnityEngine;

public static partial class Program
{
	static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

	// A screen's header: SubMenuMain starts at the main sub-menu; the other sub-menus start hidden.
	static SubMenuMain Header(SubMenuItem main, params SubMenuItem[] hidden)
	{
		SubMenuMain header = new GameObject("Header").AddComponent<SubMenuMain>();
		header.mainSubMenu = main;
		foreach (SubMenuItem item in hidden) item.gameObject.SetActive(false);
		return header;
	}

	// A sub-menu as the scene stores it: its title, the sub-menu it opens from and the footer action it offers.
	static SubMenuItem Menu(Component menu, string name, SubMenuItem prev = null, string actionName = "", string actionCallback = "")
	{
		SubMenuItem item = menu.GetComponent<SubMenuItem>();
		item.subMenuName = name;
		item.prevSubMenu = prev;
		item.actionName = actionName;
		item.actionCallback = actionCallback;
		return item;
	}

	static void LayoutScenes()
	{
		Engine.LayoutScene(ConstScene.SIDEJOB, () => Header(Menu(Find<SidejobScreen>().menuMain, "1501 Main - Title")));
		LayoutClub();
		LayoutHome();
		RegisterPrefabs();
		LayoutCard();
		LayoutEquipment();
		LayoutChallenge();
		LayoutLogin();
		LayoutCompetition();
		LayoutQuest();
		LayoutFame();
		LayoutMatch();
	}
}

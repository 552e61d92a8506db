// The scene table's layouts: what a scene file holds beside its root scripts (a screen's sub-menu header, each
// sub-menu's title, the sub-menu it opens from and its footer action, which sub-menus start hidden). Scene data,
// as Unity's scene files would hold it; the game's code in src/ reads it.
using System.Collections.Generic;
using UnityEngine;

public static partial class Program
{
	static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

	// A tab set or a list of rows of which one is picked: one toggle group, each toggle's onChange (if the scene joins
	// it) calling the screen's method.
	static void Group(int group, EventDelegate.Callback onChange, IEnumerable<UIToggle> toggles)
	{
		foreach (UIToggle toggle in toggles)
		{
			toggle.group = group;
			if (onChange != null) EventDelegate.Set(toggle.onChange, onChange);
		}
	}

	// A FeatureLock as the scene sets it: its feature, and the button it disables while the feature is locked.
	static void Lock(FeatureLock featureLock, ConstFeature.FeatureID feature, UIButton button)
	{
		featureLock.featureID = feature;
		featureLock.buttonActive = button;
	}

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

	// A button the scene or prefab lays out under a widget of its own (one the code names no field for), its tap calling the target.
	static void Button(Component parent, string name, EventDelegate.Callback onClick)
	{
		UIButton button = new GameObject("Button " + name).AddComponent<UIButton>();
		button.transform.parent = parent.transform;
		EventDelegate.Set(button.onClick, onClick);
	}

	// A screen's ways back: the home button in its header (a ChangeScene home) and the footer's back, one level back
	// along the sub-menu path (the header's indicator following), home from the main sub-menu. A screen with no
	// sub-menu header (null) gets a plain header, and its back goes home, or where the screen's own back goes.
	static void Ways(GeneralFooter footer, SubMenuMain header, EventDelegate.Callback back = null)
	{
		ChangeScene home = new GameObject("Button Home").AddComponent<ChangeScene>();
		home.sceneID = ConstScene.SceneID.HOME;
		home.transform.parent = header != null ? header.transform : new GameObject("Header").transform;
		EventDelegate.Set(home.gameObject.AddComponent<UIButton>().onClick, home.Go);
		EventDelegate.Set(footer.backObject.GetComponent<UIButton>().onClick, () =>
		{
			SubMenuManager path = SubMenuManager.GetInstance();
			if (header == null || path.getSubMenuLevel() <= 1) (back ?? home.Go)();
			else
			{
				path.gotoSubMenuLevel(path.getSubMenuLevel() - 1);
				SubMenuMain.GetThis().adjustSubMenuIndicator();
			}
		});
	}

	static void LayoutScenes()
	{
		Engine.LayoutScene(ConstScene.SIDEJOB, () =>
		{
			SidejobMenuMain main = Find<SidejobScreen>().menuMain;
			Ways(Find<SidejobScreen>().footer, Header(Menu(main, "1501 Main - Title")));
			// a job's row is its action button: its tap confirms the job
			foreach (SidejobContent job in main.contentList)
			{
				job.actionButton = Drop(job, job.actionButton, job.gameObject.AddComponent<UIButton>());
				EventDelegate.Set(job.actionButton.onClick, main.confirmSidejob);
			}
		});
		// the screens with no sub-menus: their header's home button and the footer's back
		Engine.LayoutScene(ConstScene.TRAINING, () => Ways(Find<TrainingScreen>().footer, null));
		Engine.LayoutScene(ConstScene.GIFTBOX, () => Ways(Find<GiftBoxScreen>().footer, null));
		Engine.LayoutScene(ConstScene.LOTTERY, () => Ways(Find<LotteryScreen>().footer, null));
		Engine.LayoutScene(ConstScene.CONSUMABLES, () => Ways(Find<GoodsScreen>().footer, null));
		Engine.LayoutScene(ConstScene.SHOP_EQUIP, () => Ways(Find<ShopEquipmentScreen>().footer, null));
		Engine.LayoutScene(ConstScene.PREMIUM, () => Ways(Find<PremiumScreen>().footer, null));
		Engine.LayoutScene(ConstScene.PRESS_CONFERENCE, () => Ways(Find<GeneralFooter>(), null));
		// the preview's back goes where the screen goes back: the previous scene, else home
		Engine.LayoutScene(ConstScene.PREVIEW, () => Ways(Find<GeneralFooter>(), null, Find<PreviewScreen>().goBack));
		LayoutClub();
		LayoutHome();
		LayoutSplash();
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

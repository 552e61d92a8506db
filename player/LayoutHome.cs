// Scene data of the home scene: the scroll view's pages (one HomeScrollMenu per menu, each with its tab in one
// toggle group that moves the home screen to it, and its notice), the compact menu's views hidden until opened,
// and the profile view's stat rows (one per stat).
using UnityEngine;

public static partial class Program
{
	static void LayoutHome()
	{
		Engine.SetSlots(typeof(CompactMenuProfile), "statsList", 12);
		Engine.LayoutScene(ConstScene.HOME, () =>
		{
			HomeScreen home = Find<HomeScreen>();
			foreach (HomeScrollMenu.Menu menu in new[] { HomeScrollMenu.Menu.FAME, HomeScrollMenu.Menu.COMPETITION,
				HomeScrollMenu.Menu.MATCH, HomeScrollMenu.Menu.ACTIVITY, HomeScrollMenu.Menu.OTHERS })
			{
				GameObject page = new GameObject("Page " + menu);
				page.transform.parent = home.scrollMenu.transform;
				HomeScrollMenu scroll = page.AddComponent<HomeScrollMenu>();
				scroll.currMenu = menu;
				scroll.toggleMenu.group = 1;
				EventDelegate.Set(scroll.toggleMenu.onChange, home.updateToggle);
				scroll.toggleNotif.SetActive(false);
			}
			CompactMenu compact = Find<CompactMenu>();
			compact.containerProfile.gameObject.SetActive(false);
			compact.containerChat.gameObject.SetActive(false);
			compact.colliderObj.SetActive(false);
		});
	}
}

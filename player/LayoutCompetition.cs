// The competition scene's layout: the header over the competitions (CompMenuMain), whose blocks open a competition's
// fixtures; the fixtures, standing, cup and player ranking of the picked competition start hidden; the fixture rows,
// the player ranking's category tabs and the cup's round tabs (one to four of them) call their menu on change; a cup
// block holds a round's four matches, the next round's two and the one after.
using UnityEngine;

public static partial class Program
{
	static void LayoutCompetition()
	{
		Engine.SetSlots(typeof(CompItemCup), "blockA", 4);
		Engine.SetSlots(typeof(CompItemCup), "blockB", 2);
		Engine.LayoutScene(ConstScene.COMPETITION, () =>
		{
			CompetitionScreen screen = Find<CompetitionScreen>();
			SubMenuItem main = Menu(screen.menuMain, "1201 Main - Title");
			Header(main, Menu(screen.menuFixtures, "", main, "1201 Fixture - Watch"), Menu(screen.menuStanding, "", main),
				Menu(screen.menuCup, "", main), Menu(screen.menuPlayer, "", main));
			foreach (UIButton block in screen.menuMain.buttonBlock) EventDelegate.Set(block.onClick, screen.menuMain.viewFixtures);
			foreach (GameObject row in screen.menuFixtures.fixturesBlock) EventDelegate.Set(row.GetComponent<UIToggle>().onChange, screen.menuFixtures.toggle);
			foreach (UIToggle tab in screen.menuPlayer.tabToggle) EventDelegate.Set(tab.onChange, screen.menuPlayer.toggleCategory);
			for (int tabs = 0; tabs < 4; tabs++)
				for (int tab = 1; tab <= tabs + 1; tab++)
					EventDelegate.Set(screen.menuCup.toggleMenu[tabs].transform.Find("Btn Submenu " + tab).GetComponent<UIToggle>().onChange, screen.menuCup.toggle);
		});
	}
}

// The competition scene's layout: the header over the competitions (CompMenuMain), whose blocks open a competition's
// fixtures; the fixtures, standing, cup and player ranking of the picked competition start hidden; the fixture rows
// and the player ranking's category tabs (each one group) and the cup's round tabs (one to four of them) call their
// menu on change; a cup block holds a round's four matches, the next round's two and the one after.
using System.Linq;
using UnityEngine;

public static partial class Program
{
	static void LayoutCompetition()
	{
		Engine.SetSlots(typeof(CompItemCup), "blockA", 4);
		Engine.SetSlots(typeof(CompItemCup), "blockB", 2);
		foreach (string blocks in new[] { "spriteBG", "spriteFG", "labelName", "labelStanding", "textureLogo", "buttonBlock" })
			Engine.SetSlots(typeof(CompMenuMain), blocks, 3);
		Engine.LayoutScene(ConstScene.COMPETITION, () =>
		{
			CompetitionScreen screen = Find<CompetitionScreen>();
			SubMenuItem main = Menu(screen.menuMain, "1201 Main - Title");
			Header(main, Menu(screen.menuFixtures, "", main, "1201 Fixture - Watch"), Menu(screen.menuStanding, "", main),
				Menu(screen.menuCup, "", main), Menu(screen.menuPlayer, "", main));
			foreach (UIButton block in screen.menuMain.buttonBlock) EventDelegate.Set(block.onClick, screen.menuMain.viewFixtures);
			Ways(screen.footer, Find<SubMenuMain>());
			// each sub-menu of the picked competition holds its tabs: the fixtures, the standing (a cup's is the cup's
			// rounds) and the player ranking
			SubMenuItem[] picked = new Component[] { screen.menuFixtures, screen.menuStanding, screen.menuCup, screen.menuPlayer }.Select(m => m.GetComponent<SubMenuItem>()).ToArray();
			foreach (SubMenuItem menu in picked)
			{
				Button(menu, "Fixtures", () => ChangeSubMenu.Go(picked[0]));
				Button(menu, "Standing", () => ChangeSubMenu.Go(screen.menuFixtures.getCompType() == "CUP" ? picked[2] : picked[1]));
				Button(menu, "Player Ranking", () => ChangeSubMenu.Go(picked[3]));
			}
			Group(10, screen.menuFixtures.toggle, screen.menuFixtures.fixturesBlock.Select(row => row.GetComponent<UIToggle>()));
			Group(11, screen.menuPlayer.toggleCategory, screen.menuPlayer.tabToggle);
			for (int tabs = 0; tabs < 4; tabs++)
				for (int tab = 1; tab <= tabs + 1; tab++)
					EventDelegate.Set(screen.menuCup.toggleMenu[tabs].transform.Find("Btn Submenu " + tab).GetComponent<UIToggle>().onChange, screen.menuCup.toggle);
		});
	}
}

// The competition scene's layout: the header over the competitions (CompMenuMain), whose blocks open a competition's
// fixtures; the fixtures, standing, cup and player ranking of the picked competition start hidden.
using UnityEngine;

public static partial class Program
{
	static void LayoutCompetition()
	{
		Engine.LayoutScene(ConstScene.COMPETITION, () =>
		{
			CompetitionScreen screen = Find<CompetitionScreen>();
			SubMenuItem main = Menu(screen.menuMain, "1201 Main - Title");
			Header(main, Menu(screen.menuFixtures, "", main, "1201 Fixture - Watch"), Menu(screen.menuStanding, "", main),
				Menu(screen.menuCup, "", main), Menu(screen.menuPlayer, "", main));
			foreach (UIButton block in screen.menuMain.buttonBlock) EventDelegate.Set(block.onClick, screen.menuMain.viewFixtures);
		});
	}
}

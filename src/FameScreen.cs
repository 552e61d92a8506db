using UnityEngine;

// Root of the fame screen: opens the submenu asked for by the scene change (0 the player's fame,
// 1 the leaderboard).
public class FameScreen : MonoBehaviour {
	public static int SubmenuNext = 0;

	public GeneralFooter footer;
	public SubMenuItem menuStatus;
	public SubMenuItem menuLeaderboard;

	void Start() {
		footer.hideAction();
		ChangeSubMenu.Go(SubmenuNext == 1 ? menuLeaderboard : menuStatus);
	}
}

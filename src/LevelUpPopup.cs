using UnityEngine;

// The level-up popup. ShowLevelUpChain shows it when the player reached a new level; closing it shows
// the features unlocked at that level (UnlockPopup) and then runs the caller's callback.
public class LevelUpPopup : MonoBehaviour {

	public UILabel levelLabel;
	public UILabel trainPointLabel;

	private static EventDelegate.Callback OnComplete;

	public static void Reset() {
		OnComplete = null;
	}

	public static void ShowLevelUpChain(BaseUserSelf.AddExperienceReturnData levelResult, EventDelegate.Callback callback) {
		if (levelResult == null || !levelResult.achievenewlevel) {
			if (callback != null) {
				callback();
			}
			return;
		}

		OnComplete = callback;
		LevelUpPopup popup = UtilGeneral.ShowPrefab(ConstPrefab.LEVEL_UP).GetComponent<LevelUpPopup>();
		popup.setData(levelResult.levelinc);
	}

	public void setData(int levelIncrease) {
		int trainPoints = levelIncrease * SystemConfig.GetInstance().config.confCharExp.lvlupTp;

		levelLabel.text = UtilTextFormat.FormatNumber(UserSelf.GetInstance().level);
		trainPointLabel.text = UtilTextFormat.FormatNumber(trainPoints);
	}

	public void hide() {
		EventDelegate.Callback callback = OnComplete;
		OnComplete = null;

		gameObject.SetActive(false);
		Destroy(gameObject);

		UnlockPopup.ShowUnlockChain(callback);
	}
}

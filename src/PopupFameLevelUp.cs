using UnityEngine;

// The fame level-up popup. ShowFameLevelUpChain shows it when a reputation change reached a new
// fame level; HandleUnshownLevelup shows it for a fame level reached without it (the last shown
// level is kept in UserPersistence). HoldCheck is set while it is open.
public class PopupFameLevelUp : MonoBehaviour {

	public UtilUITextureSwitcher fameTexture;
	public UILabel titleLabel;
	public UILabel descLabel;

	public static bool HoldCheck;

	private static EventDelegate.Callback OnComplete;

	public static void Reset() {
		HoldCheck = false;
		OnComplete = null;
	}

	public static void ShowFameLevelUpChain(BaseUserSelf.AddExperienceReturnData fameResult, EventDelegate.Callback callback) {
		if (fameResult == null || !fameResult.achievenewlevel) {
			if (callback != null) {
				callback();
			}
			return;
		}

		HoldCheck = true;
		OnComplete = callback;
		ShowPopup();
	}

	public static bool HandleUnshownLevelup() {
		if (!HoldCheck && UserSelf.GetInstance().fameLevel > UserPersistence.GetInstance().other.lastFameLevelup) {
			HoldCheck = true;
			OnComplete = null;
			ShowPopup();
			return true;
		}

		return false;
	}

	private static void ShowPopup() {
		int fameLevel = UserSelf.GetInstance().fameLevel;
		UserPersistence.GetInstance().other.setLastFameLevelup(fameLevel);

		PopupFameLevelUp popup = UtilGeneral.ShowPrefab(ConstPrefab.FAME_LEVEL_UP).GetComponent<PopupFameLevelUp>();
		popup.setFame(fameLevel);
	}

	public void setFame(int fameLevel) {
		UtilGeneral.SetFameTexture(fameTexture, fameLevel);
		titleLabel.text = Localization.Get(string.Format(ConstLocalization.FAMEUP_TITLE, fameLevel));
		descLabel.text = Localization.Get(ConstLocalization.FAMEUP_DESC);
	}

	public void hide() {
		EventDelegate.Callback callback = OnComplete;
		OnComplete = null;
		HoldCheck = false;

		gameObject.SetActive(false);
		Destroy(gameObject);

		if (callback != null) {
			callback();
		}
	}
}

/*
 * The chain's state is static. ShowUnlockChain stores the feature list and the callback, and
 * ShowNext takes the front feature into a new popup. Each popup's hide destroys the popup and
 * calls ShowNext, so features show one at a time until the list is empty and the callback runs
 * once.
 */
using System.Collections.Generic;
using UnityEngine;

// Shows, one popup after another, the features unlocked at the player's current level and
// generation, then runs the callback given to ShowUnlockChain.
public class UnlockPopup : MonoBehaviour {

	public UILabel infoLabel;

	private static List<string> FeatureList;
	private static EventDelegate.Callback OnComplete;

	public static void Reset() {
		FeatureList = null;
		OnComplete = null;
	}

	public static void ShowUnlockChain(EventDelegate.Callback callback) {
		FeatureList = UserSelf.GetInstance().getUnlockedFeature();
		OnComplete = callback;
		ShowNext();
	}

	private static void ShowNext() {
		if (FeatureList != null && FeatureList.Count > 0) {
			UnlockPopup popup = UtilGeneral.ShowPrefab(ConstPrefab.FEATURE_UNLOCK).GetComponent<UnlockPopup>();
			popup.setFeature(FeatureList[0]);
			FeatureList.RemoveAt(0);
			return;
		}

		// The callback is copied and the state reset before it runs, so the callback can start a
		// new chain.
		EventDelegate.Callback callback = OnComplete;
		Reset();
		if (callback != null) {
			callback();
		}
	}

	public void setFeature(string featureCode) {
		infoLabel.text = Localization.Get(string.Format(ConstLocalization.UNLOCK_DESC, featureCode));
	}

	public void hide() {
		gameObject.SetActive(false);
		Destroy(gameObject);

		ShowNext();
	}
}

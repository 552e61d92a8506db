/*
 * Shows the challenge result popups and a flight animation popup, both registered with the base
 * popup control in Awake. The win and lose methods toggle the matching content branch, fill its
 * labels and rewire the OK button so it first hides the popup and then runs the caller's callback.
 */
using UnityEngine;

public class QuestPopupInfo : BaseMultiPopupControl {

	public GameObject popupResultChallenge;
	public UIPlayAnimation popupFlightAnimation;

	void Awake () {
		registerPopup(popupResultChallenge);
		registerPopup(popupFlightAnimation.gameObject);
	}

	public void showChallengeWin (string vsName, int questCurrent, int questTarget, EventDelegate.Callback evt) {
		show(popupResultChallenge);

		UtilColor uc = UtilColor.GetInstance();
		// The current value is wrapped in progress and default colour codes, then passed with the
		// target as the two format arguments.
		string currentScore = uc.colorQuestProgress + questCurrent + uc.colorDefault;
		string questInfoText = string.Format(Localization.Get("0000 General - Value Limit"), currentScore, questTarget);

		popupResultChallenge.transform.Find("Content Result - Win").gameObject.SetActive(true);
		popupResultChallenge.transform.Find("Content Result - Lost").gameObject.SetActive(false);

		popupResultChallenge.transform.Find("Content Result - Win").Find("Container Title").Find("Label Player Name").
			GetComponent<UILabel>().text = vsName;
		popupResultChallenge.transform.Find("Content Result - Win").Find("Content Progress").Find("Label Task").
			GetComponent<UILabel>().text = questInfoText;
		
		UIButton okButton = popupResultChallenge.transform.Find("Block Button").Find("Button Yes").
			GetComponent<UIButton>();
		// Set replaces all earlier listeners with hide and Add appends the caller's callback, so
		// callbacks from earlier shows do not pile up.
		EventDelegate.Set(okButton.onClick, hide);
		EventDelegate.Add(okButton.onClick, evt);
	}

	public void showChallengeLose (string vsName, bool isCondReduced, int condChange, int condAfter, EventDelegate.Callback evt) {
		show(popupResultChallenge);
		
		popupResultChallenge.transform.Find("Content Result - Win").gameObject.SetActive(false);
		popupResultChallenge.transform.Find("Content Result - Lost").gameObject.SetActive(true);
		
		popupResultChallenge.transform.Find("Content Result - Lost").Find("Container Title").Find("Label Player Name").
			GetComponent<UILabel>().text = vsName;

		// Condition 2 is shown when condition was not reduced; otherwise Condition 1 shows the
		// before and after values.
		if (!isCondReduced) {
			popupResultChallenge.transform.Find("Content Result - Lost").Find("Content Condition 1").gameObject.SetActive(false);
			popupResultChallenge.transform.Find("Content Result - Lost").Find("Content Condition 2").gameObject.SetActive(true);
		}
		else {
			// The value before is rebuilt from the value after, e.g. an after of 70 and a change
			// of 10 give 80.
			int condBefore = condAfter + condChange;

			popupResultChallenge.transform.Find("Content Result - Lost").Find("Content Condition 1").gameObject.SetActive(true);
			popupResultChallenge.transform.Find("Content Result - Lost").Find("Content Condition 2").gameObject.SetActive(false);

			popupResultChallenge.transform.Find("Content Result - Lost").Find("Content Condition 1").Find("Label Condition Before").
				GetComponent<UILabel>().text = UtilTextFormat.FormatNumber(condBefore);
			popupResultChallenge.transform.Find("Content Result - Lost").Find("Content Condition 1").Find("Label Condition After").
				GetComponent<UILabel>().text = UtilTextFormat.FormatNumber(condAfter);

			string infoText = string.Format(Localization.Get("0501 Challenge - Condition Reduce"), condChange);
			popupResultChallenge.transform.Find("Content Result - Lost").Find("Content Condition 1").Find("Label Info").
				GetComponent<UILabel>().text = infoText;
		}

		UIButton okButton = popupResultChallenge.transform.Find("Block Button").Find("Button Yes").
			GetComponent<UIButton>();
		EventDelegate.Set(okButton.onClick, hide);
		EventDelegate.Add(okButton.onClick, evt);
	}

	public void showFlightAnimation () {
		show(popupFlightAnimation.gameObject);
		popupFlightAnimation.Play(true, false);
	}

}

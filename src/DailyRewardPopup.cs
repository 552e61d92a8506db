/*
 * Runs the daily-login reward roulette. show lays out one slot per reward. On the first press,
 * action starts a highlight that Update moves between unclaimed slots every RANDOM_TIME seconds;
 * the second press stops it on the slot given in dailyRewards. confirm grants and displays that
 * reward, and hide starts a level-up popup chain when levels were gained before closing.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyRewardPopup : MonoBehaviour {

	private const float RANDOM_TIME = 0.1f;

	public GameObject popupCycle;
	public GameObject popupConfirm;
	public Transform contentContainer;
	public List<DailyRewardContent> contentList;
	public GameObject highlight;
	public UILabel actionLabel;
	public UIButton actionButton;
	public UIPlayTween animHighlight;

	public Transform resultContainer;
	public UILabel valueLabel;

	private EventDelegate.Callback onHide;
	private List<int> claimedIdxs;
	private List<int> unclaimedIdxs;
	private bool startCycle;
	private float nextRandom;
	private int finalIdx;
	private BaseDailyLogin.RewardsInfo finalReward;
	private int finalLevelup;

	void Update() {
		if (startCycle) {
			nextRandom -= Time.deltaTime;
			if (nextRandom < 0f) {
				randomHighlight();
				nextRandom = RANDOM_TIME;
			}
		}
	}

	public void show(BaseDailyLogin.DailyRewards dailyRewards, EventDelegate.Callback callback) {
		onHide = callback;
		finalIdx = dailyRewards.rewardIdx;
		finalReward = dailyRewards.slotData;
		finalLevelup = dailyRewards.levelincr;

		claimedIdxs = new List<int>(UserSelf.GetInstance().extraData.loginRewards.claimedIdxs);
		// The day's reward slot is removed from the claimed list so it shows as unclaimed and the
		// highlight can land on it.
		claimedIdxs.Remove(finalIdx);

		unclaimedIdxs = new List<int>();
		for (int i = 0; i < dailyRewards.loginRewards.slotRewards.Count; i++) {
			DailyRewardContent content = null;
			// Slot 0 reuses the existing template and later slots are cloned from it;
			// contentList[i] matches slot i only while the list starts with just that template.
			if (i == 0) {
				content = contentList[0];
			} else {
				// Slots form seven columns 105 apart and rows 113 apart, so slot 8 sits at (-210,
				// 29).
				Vector3 newPosition = new Vector3((-315 + (105 * (i % 7))), (142 - (113 * (i / 7))), 0);
				content = UtilGeneral.ShowPrefab(contentList[0].gameObject, contentContainer, newPosition).GetComponent<DailyRewardContent>();
				contentList.Add(content);
			}
			bool isClaimed = claimedIdxs.Contains(i);
			content.setReward(dailyRewards.loginRewards.slotRewards[i], isClaimed);
			if (!isClaimed) {
				unclaimedIdxs.Add(i);
			}
		}
		actionLabel.text = Localization.Get("0000 Daily - Start");
		startCycle = false;
	}

	public void action() {
		// The stop press ignores the random position and moves the highlight to finalIdx; the
		// button is disabled so action cannot run again.
		if (startCycle) {
			setHighlight();
			startCycle = false;
			actionButton.isEnabled = false;
			animHighlight.Play(true);
		} else {
			highlight.SetActive(true);
			randomHighlight();
			nextRandom = RANDOM_TIME;
			actionLabel.text = Localization.Get("0000 Daily - Stop");
			startCycle = true;
		}
	}

	public void confirm() {
		popupCycle.SetActive(false);
		popupConfirm.SetActive(true);
		int incValue = UtilReward.SetSingleReward(finalReward.rwdType, finalReward.reward, resultContainer);
		valueLabel.text = UtilTextFormat.FormatNumber(incValue);
	}

	public void hide() {
		// In the level-up branch, onHide is passed on to the chain instead of being called here.
		if (finalLevelup > 0) {
			BaseUserSelf.AddExperienceReturnData returnData = 
				new BaseUserSelf.AddExperienceReturnData();
			returnData.achievenewlevel = true;
			returnData.levelinc = finalLevelup;
			LevelUpPopup.ShowLevelUpChain(returnData, onHide);
		} else {
			if (onHide != null) {
				onHide();
			}
		}
		gameObject.GetComponent<PopupDestroy>().Hide();
	}

	private void randomHighlight() {
		int randomIdxOnUnclaimed = UnityEngine.Random.Range(0, unclaimedIdxs.Count);
		int rewardIdx = unclaimedIdxs[randomIdxOnUnclaimed];
		highlight.transform.localPosition = contentList[rewardIdx].transform.localPosition;
	}

	private void setHighlight() {
		highlight.transform.localPosition = contentList[finalIdx].transform.localPosition;
	}
}

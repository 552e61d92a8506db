/*
 * Fills a win bonus reward popup with the delivery time, a delivered checkmark and the reward
 * list, and hooks a close callback to the accept button's tween. Awake finds the child objects by
 * fixed names, so the hierarchy must match those names.
 */
using UnityEngine;
using System.Collections.Generic;    // daftarkan namespace untuk System.Collection
using System;    // daftarkan namespace untuk System

public class MatchWinBonus : BasePopupRewards {

    // description
    // deliveryTime = reward delivery Time
    // closeButton = button close dari Scene
    private UILabel deliveryTimeLabel;
    private GameObject deliveryCheckBlock;
    private UIPlayTween closePopupTween;

    void Awake() {
        Transform reward = transform.Find("Content Match Rewards").Find("Content").Find("Block Reward Delivery");
        deliveryTimeLabel = reward.Find("Label Time Delivery").GetComponent<UILabel>();
        deliveryCheckBlock = reward.Find("Icon Checklist").gameObject;
        closePopupTween = transform.Find("Content Match Rewards").Find("Button Accept").GetComponent<UIPlayTween>();
    }

	/// <summary>
	/// The checkmark shows only when rewardDelivered is true. onClose runs when the accept tween
	/// finishes, and the base class's setReward receives the win bonus.
	/// </summary>
	public void setData(MatchData data, MatchResult matchResult, bool rewardDelivered, EventDelegate.Callback onClose) {
        deliveryTimeLabel.text = UtilTime.GetFormattedLocalTime(data.rewardTime, UtilTime.TimeFormat.TIMESTAMP_FULL);
        deliveryCheckBlock.SetActive(rewardDelivered);

        EventDelegate.Add(closePopupTween.onFinished, onClose);
        setReward(data.matchReward.winbonus);
	}

    /// <summary>
    /// Intro version: the delivery time shows the localised none text and the checkmark is always
    /// shown.
    /// </summary>
    public void setDataIntro(MatchData data, EventDelegate.Callback onClose) {
        deliveryTimeLabel.text = Localization.Get("0000 General - None");
        deliveryCheckBlock.SetActive(true);
        EventDelegate.Add(closePopupTween.onFinished, onClose);
        setReward(data.matchReward.winbonus);
    }

}

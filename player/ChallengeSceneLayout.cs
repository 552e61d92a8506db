// What the challenge scene's file holds besides its scripts (registered before ChallengeScreen, so it runs first):
// the match starts hidden; it lays out an action button per action type (disabled until a turn's choice), six skill
// buttons a side, and a damage label per strength, each three levels inside the box that the match shows for the
// turn's strength; the action animation lists hold a clip for each action code.
using System.Collections.Generic;
using UnityEngine;

public class ChallengeSceneLayout : MonoBehaviour
{
	void Awake()
	{
		ChallengeMenuMatch match = FindObjectOfType<ChallengeScreen>().menuMatch;
		match.gameObject.SetActive(false);
		int types = BaseChallengeSimulator.ATYPE_CODE.Length;
		match.actionButtonList = match.actionButtonList.GetRange(0, types);
		match.oppActionList = match.oppActionList.GetRange(0, types);
		match.skillButtonList = match.skillButtonList.GetRange(0, 6);
		match.oppSkillList = match.oppSkillList.GetRange(0, 6);
		foreach (ChallengeItemAction action in match.actionButtonList) action.GetComponent<UIButton>().enabled = false;
		match.playerDamageLabel = Boxed(match.playerDamageLabel);
		match.opponentDamageLabel = Boxed(match.opponentDamageLabel);
		ChallengeMenuMatchData data = match.dataHolder;
		data.playerAnimList = Clips(data.playerAnimList);
		data.playerBallAnimList = Clips(data.playerBallAnimList);
		data.opponentAnimList = Clips(data.opponentAnimList);
		data.opponentBallAnimList = Clips(data.opponentBallAnimList);
	}

	static UILabel[] Boxed(UILabel[] labels)
	{
		UILabel[] boxed = new UILabel[BaseChallengeSimulator.WEAKNESS_CODE.Length];
		for (int i = 0; i < boxed.Length; i++)
		{
			Transform box = labels[i].transform.parent;
			for (int depth = 0; depth < 3; depth++)
			{
				Transform inner = new GameObject(labels[i].name + " " + depth).transform;
				inner.parent = box;
				box = inner;
			}
			labels[i].transform.parent = box;
			boxed[i] = labels[i];
		}
		return boxed;
	}

	static AnimationClip[] Clips(AnimationClip[] list)
	{
		AnimationClip[] all = new AnimationClip[BaseChallengeSimulator.ACTION_CODE.Length];
		for (int i = 0; i < all.Length; i++) all[i] = i < list.Length ? list[i] : new AnimationClip();
		return all;
	}
}

// The challenge scene's layout: the match starts hidden; an action button per action type (disabled until a turn's
// choice) that plays the turn, six skill buttons a side, a damage label per strength three levels inside the box that the match shows
// for the turn's strength, an animation clip for each action code, and the end sequence's timeline event that loops
// its end until the server's result is in.
using UnityEngine;
using WellFired;

public static partial class Program
{
	static void LayoutChallenge()
	{
		int types = BaseChallengeSimulator.ATYPE_CODE.Length;
		Engine.SetSlots(typeof(ChallengeMenuMatch), "actionButtonList", types);
		Engine.SetSlots(typeof(ChallengeMenuMatch), "oppActionList", types);
		Engine.SetSlots(typeof(ChallengeMenuMatch), "skillButtonList", 6);
		Engine.SetSlots(typeof(ChallengeMenuMatch), "oppSkillList", 6);
		Engine.SetSlots(typeof(ChallengeMenuMatch), "playerDamageLabel", BaseChallengeSimulator.WEAKNESS_CODE.Length);
		Engine.SetSlots(typeof(ChallengeMenuMatch), "opponentDamageLabel", BaseChallengeSimulator.WEAKNESS_CODE.Length);
		foreach (string list in new[] { "playerAnimList", "playerBallAnimList", "opponentAnimList", "opponentBallAnimList" })
			Engine.SetSlots(typeof(ChallengeMenuMatchData), list, BaseChallengeSimulator.ACTION_CODE.Length);
		Engine.LayoutScene(ConstScene.CHALLENGE, () =>
		{
			Match(Find<ChallengeScreen>().menuMatch);
			Ways(Find<ChallengeScreen>().footer, null);
		});
	}

	// A scene's ChallengeMenuMatch as the challenge scene holds it (the quest scene holds one too).
	static void Match(ChallengeMenuMatch match)
	{
		match.gameObject.SetActive(false);
		foreach (ChallengeItemAction action in match.actionButtonList)
		{
			action.GetComponent<UIButton>().enabled = false;
			EventDelegate.Set(action.GetComponent<UIButton>().onClick, match.prepareAction);
		}
		Boxed(match.playerDamageLabel);
		Boxed(match.opponentDamageLabel);
		USSequencer end = match.dataHolder.animationSequence[7];
		USSendMessageEvent loop = new GameObject("Event End Loop").AddComponent<USSendMessageEvent>();
		loop.transform.parent = end.transform;
		loop.FireTime = end.Duration * 0.9f;
		loop.receiver = match.gameObject;
		loop.action = "endChallengeLoop";
	}

	static void Boxed(UILabel[] labels)
	{
		foreach (UILabel label in labels)
		{
			Transform box = label.transform.parent;
			for (int depth = 0; depth < 3; depth++)
			{
				Transform inner = new GameObject(label.name + " " + depth).transform;
				inner.parent = box;
				box = inner;
			}
			label.transform.parent = box;
		}
	}
}

// The challenge scene's layout: the match starts hidden; an action button per action type (disabled until a turn's
// choice), six skill buttons a side, a damage label per strength three levels inside the box that the match shows
// for the turn's strength, and an animation clip for each action code.
using UnityEngine;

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
			ChallengeMenuMatch match = Find<ChallengeScreen>().menuMatch;
			match.gameObject.SetActive(false);
			foreach (ChallengeItemAction action in match.actionButtonList) action.GetComponent<UIButton>().enabled = false;
			Boxed(match.playerDamageLabel);
			Boxed(match.opponentDamageLabel);
		});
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

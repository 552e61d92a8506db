// The quest scene's layout: the header over the city map (QuestMenuMain, whose footer action offers the change of
// city), the quest details (its footer action claims a finished quest or starts its challenge) starting hidden; the
// map opens the details through its ChangeSubMenu; the quest challenge's match is laid out as the challenge scene's;
// the flight animation's popup closes when it ends; the change of city popup holds its city list.
using UnityEngine;

public static partial class Program
{
	static void LayoutQuest()
	{
		Engine.LayoutScene(ConstScene.QUEST, () =>
		{
			QuestScreen screen = Find<QuestScreen>();
			SubMenuItem main = Menu(screen.menuMain, "0501 Main - Title", null, "0501 Main - Change City", "showChangeCity");
			SubMenuItem details = Menu(screen.menuDetails, "0501 Details - Title", main, "0501 Details - Action", "doQuestAction");
			Header(main, details);
			Ways(screen.footer, Find<SubMenuMain>());
			screen.menuMain.gameObject.AddComponent<ChangeSubMenu>().changeToSubMenu = details;
			// the change of city's popup is locked until its level: it shows that level in place of its city list
			GameObject cities = screen.popupConfirmation.popupChangeCity;
			FeatureLock cityLock = cities.AddComponent<FeatureLock>();
			Lock(cityLock, ConstFeature.FeatureID.QUEST_CHANGECITY, null);
			cityLock.blockActive = cities.AddComponent<QuestPopupChangeCity>().container.gameObject;
			EventDelegate.Set(screen.popupInfo.popupFlightAnimation.onFinished, screen.popupInfo.hide);
			Match(screen.menuMatch);
			// each of the screen's popups closes; the challenge confirmation's yes starts the challenge; a tap on the cutscene
			// moves its text on
			QuestPopupConfirmation popups = screen.popupConfirmation;
			foreach (Component popup in new Component[] { popups.popupChangeCity.transform, popups.popupChallengeConfirmation.transform,
				popups.popupEnergyFailed.transform, popups.popupQuestExpired.transform, popups.popupReward })
				Button(popup, "Close", popups.hide);
			Button(popups.popupChallengeConfirmation.transform, "Yes", screen.doChallenge);
			Cutscene(popups.popupCutscene);
		});
	}

	// A cutscene popup as its scene holds it: a tap on it moves its text on.
	static void Cutscene(QuestPopupCutscene cutscene)
	{
		EventDelegate.Set(cutscene.gameObject.AddComponent<UIButton>().onClick, cutscene.skipText);
	}
}

// The first start's scenes and popups as their files hold them: the registration screen's avatar rows and start
// positions (each a toggle group whose first toggle starts on; the avatar page starts hidden), the transfer-code
// popups of the prefab table, the intro comic's sequences and its skip, and the coach-talk moment that opens the intro
// cutscene.
using UnityEngine;

public static partial class Program
{
	static void LayoutLogin()
	{
		Engine.RegisterPrefab(ConstPrefab.INPUT_TRANSFER_CODE, typeof(PopupInputTransferCode));
		Engine.RegisterPrefab(ConstPrefab.LOAD_EXISTING_BIND_ACCOUNT, typeof(PopupConfirmLoadExistingAccount));

		Engine.SetSlots(typeof(IntroComicSignal), "sequenceList", 3);
		Engine.SetSlots(typeof(RegistrationScreen), "toggleHead", 4);
		Engine.SetSlots(typeof(RegistrationScreen), "toggleSkinColor", 3);
		Engine.SetSlots(typeof(RegistrationScreen), "toggleHair", 4);
		Engine.SetSlots(typeof(RegistrationScreen), "toggleHairColor", 4);
		Engine.SetSlots(typeof(RegistrationScreen), "togglePosition", 4);
		Engine.LayoutScene(ConstScene.CREATEAVATAR, () =>
		{
			RegistrationScreen screen = Find<RegistrationScreen>();
			UIToggle[][] rows = { screen.toggleHead, screen.toggleSkinColor, screen.toggleHair, screen.toggleHairColor, screen.togglePosition };
			for (int i = 0; i < rows.Length; i++)
			{
				foreach (UIToggle toggle in rows[i]) toggle.group = i + 3;
				rows[i][0].value = true;
			}
			screen.menuAvatar.SetActive(false);
		});
		Engine.LayoutScene(ConstScene.INTRO_COMICPANELS, () => Button(Find<IntroComicSignal>(), "Skip", Find<IntroComicSignal>().skipToEnd));
		// the coach-talk moment's animation lies in its popup, whose skip ends it
		Engine.LayoutScene(ConstScene.INTRO_CUTSCENE, () =>
		{
			IntroCutsceneControl control = Find<IntroCutsceneControl>();
			EventDelegate.Add(control.animMoment.onFinished, control.onMomentFinished);
			control.animMoment.transform.parent = control.popupMoment.transform;
			Button(control.popupMoment.transform, "Skip", control.skipMoment);
			Cutscene(control.popupCutscene);
		});
	}
}

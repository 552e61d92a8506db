// The prefab table: the root script(s) that each prefab opened by path in src/ holds (UtilGeneral.ShowPrefab,
// Resources.Load then Instantiate), and what else a prefab file lays out (a popup's own menus). Prefab data, as
// Unity's prefab files would hold it; prefabs whose scripts the code adds itself, or that hold none (the quest city
// contents, the reward particle, the mannequin base), are not listed.
using UnityEngine;

public static partial class Program
{
	const string HelpPages = "00 Prefab/Help Contents/Help Content - ";

	static void RegisterPrefabs()
	{
		// an animation set holds a clip per pose (the custom set's poses go up to MannequinModel.CUSTOM_TRAINING_BORED, 8)
		Engine.SetSlots(typeof(AnimationHolder), "characterAnimation", 9);

		// blocks and items
		Engine.RegisterPrefab(ConstPrefab.CLUB_PLAYERSTATS, typeof(ClubItemPlayerStats));
		Engine.RegisterPrefab(ConstPrefab.TODO_CONTENT, typeof(TodoContent), typeof(UIToggle));
		Engine.RegisterPrefab(ConstPrefab.HELP_BUTTON, typeof(ChangeHelpMenu));
		Engine.RegisterPrefab(ConstPrefab.CARD_TOOLTIP, typeof(SkillCardPopupTooltip));
		Engine.RegisterPrefab(ConstPrefab.EQUIP_TOOLTIP, typeof(EquipmentPopupTooltip));
		Engine.RegisterPrefab(ConstPrefab.BLOCK_EQUIP, typeof(EquipmentDetailMedium));
		Engine.RegisterPrefab(ConstPrefab.BLOCK_CARD, typeof(SkillCardDetailMedium));
		Engine.RegisterPrefab(ConstPrefab.BLOCK_CARD_LARGE, typeof(SkillCardDetailLarge));
		Engine.RegisterPrefab(ConstPrefab.BLOCK_GOODS, typeof(GoodsDetailMedium), typeof(UIButton));
		Engine.RegisterPrefab(ConstPrefab.BLOCK_EQUIP_LARGE, typeof(EquipmentDetailLarge));
		Engine.SetSlots(typeof(EquipmentDetailLarge), "elementSprites", 6);
		Engine.RegisterPrefab(ConstPrefab.GIFT, typeof(UIButton));
		Engine.RegisterPrefab(ConstPrefab.PREMIUM_ITEM, typeof(UIButton));
		Engine.RegisterPrefab(ConstPrefab.TEXTURE_NAME, typeof(UtilTextureLabel));
		Engine.RegisterPrefab(ConstPrefab.TEXTURE_NUMBER, typeof(UtilTextureLabel));
		Engine.RegisterPrefab(ConstPrefab.MODEL_SHIRTNAME, typeof(SkinnedMeshRenderer));
		Engine.RegisterPrefab(ConstPrefab.MODEL_SHIRTNUMBER, typeof(SkinnedMeshRenderer));
		Engine.RegisterPrefab(ConstPrefab.MANNEQUIN_MODEL, typeof(MannequinModel));
		Engine.RegisterPrefab(ConstPrefab.CURRENCY_MINUS, typeof(CurrencyAnimation));
		Engine.RegisterPrefab(ConstPrefab.CURRENCY_PLUS, typeof(CurrencyAnimation));

		// popups
		Engine.RegisterPrefab(ConstPrefab.CLUB_MINI, typeof(ClubMiniPopup), typeof(PopupDestroy));
		Engine.RegisterPrefab(ConstPrefab.LOADING, typeof(PopupDestroy));
		Engine.RegisterPrefab(ConstPrefab.CONFIRMATION, typeof(GeneralPopupConfirmation));
		Engine.RegisterPrefab(ConstPrefab.COST_NOT_ENOUGH, typeof(GeneralPopupCostNotEnough));
		Engine.RegisterPrefab(ConstPrefab.REGENERATION, typeof(RegenerationPopup));
		Engine.RegisterPrefab(ConstPrefab.CONTRACT_INVITE, typeof(PopupContractInvite));
		Engine.RegisterPrefab(ConstPrefab.NEWSPAPER, typeof(NewspaperPopup));
		Engine.RegisterPrefab(ConstPrefab.HOME_DAILY_LOGIN, typeof(DailyRewardPopup), typeof(PopupDestroy));
		Engine.RegisterPrefab(ConstPrefab.HOME_DAILY_SALARY, typeof(DailySalaryPopup), typeof(PopupDestroy));
		Engine.RegisterPrefab(ConstPrefab.FEATURE_UNLOCK, typeof(UnlockPopup));
		Engine.RegisterPrefab(ConstPrefab.HELP, typeof(HelpPopup));
		Engine.RegisterPrefab(ConstPrefab.TODO, typeof(TodoPopup));
		Engine.RegisterPrefab(ConstPrefab.LEVEL_UP, typeof(LevelUpPopup));
		Engine.RegisterPrefab(ConstPrefab.FAME_LEVEL_UP, typeof(PopupFameLevelUp));
		Engine.RegisterPrefab(ConstPrefab.MAIL, typeof(PopupMail), typeof(PopupDestroy));
		Engine.RegisterPrefab(ConstPrefab.OPTION, typeof(PopupOptionsMain));
		Engine.RegisterPrefab(ConstPrefab.PROFILE, typeof(ProfilePopup));
		Engine.RegisterPrefab(ConstPrefab.HOME_RECOVERY, typeof(PopupRecovery), typeof(PopupDestroy));
		Engine.RegisterPrefab(ConstPrefab.ROUTINE_RESULT, typeof(PopupRoutineQuest));
		Engine.RegisterPrefab(ConstPrefab.SHOP_RESTOCK, typeof(PopupShopRestock));
		Engine.RegisterPrefab(ConstPrefab.SIDEJOB_RESULT, typeof(PopupSidejob));
		Engine.RegisterPrefab(ConstPrefab.SPIRIT_INFO, typeof(PopupSpiritInfo));
		Engine.RegisterPrefab(ConstPrefab.HOME_TUTORIAL, typeof(PopupDestroy));
		Engine.RegisterPrefab(ConstPrefab.LOAD_EXISTING_BIND_ACCOUNT, typeof(PopupConfirmLoadExistingAccount));
		Engine.RegisterPrefab(ConstPrefab.GENERATE_TRANSFER_CODE, typeof(PopupGenerateTransferCode));
		Engine.RegisterPrefab(ConstPrefab.INPUT_TRANSFER_CODE, typeof(PopupInputTransferCode));

		// a popup closed by its PopupDestroy closes itself by its close (the daily popups and the mail popup too, below)
		Engine.LayoutPrefab(ConstPrefab.HOME_TUTORIAL, go => Button(go.transform, "Close", ClosedByItself(go).Hide));
		Engine.LayoutPrefab(ConstPrefab.CLUB_MINI, go => Button(go.transform, "Close", ClosedByItself(go).Hide));
		// the error popup's button closes it (a caller's callback takes its place)
		Engine.LayoutPrefab(ConstPrefab.LOADING, go => EventDelegate.Set(
			go.transform.Find("Retry Box/Container Popup/Button Confirmation").gameObject.AddComponent<UIButton>().onClick, ClosedByItself(go).Hide));

		// the daily login popup lays out its first reward block, the one the others are cloned from, in the list's container
		Engine.SetSlots(typeof(DailyRewardPopup), "contentList", 1);
		Engine.LayoutPrefab(ConstPrefab.HOME_DAILY_LOGIN, go =>
		{
			ClosedByItself(go);
			DailyRewardPopup daily = go.GetComponent<DailyRewardPopup>();
			daily.contentList[0].transform.parent = daily.contentContainer;
			daily.contentList[0].transform.localPosition = new Vector3(-315, 142, 0);
			daily.popupConfirm.SetActive(false);
			// its start button starts and stops the cycle, the highlight's tween shows the reward, the reward's close ends it
			EventDelegate.Set(daily.actionButton.onClick, daily.action);
			EventDelegate.Set(daily.animHighlight.onFinished, daily.confirm);
			Button(daily.popupConfirm.transform, "Close", daily.hide);
		});
		Engine.LayoutPrefab(ConstPrefab.HOME_DAILY_SALARY, go =>
		{
			ClosedByItself(go);
			Button(go.transform, "Close", go.GetComponent<DailySalaryPopup>().hide);
		});

		// each popup's close: a plain button calling the popup's own close
		Engine.LayoutPrefab(ConstPrefab.LEVEL_UP, go => Button(go.transform, "Close", go.GetComponent<LevelUpPopup>().hide));
		Engine.LayoutPrefab(ConstPrefab.FEATURE_UNLOCK, go => Button(go.transform, "Close", go.GetComponent<UnlockPopup>().hide));
		Engine.LayoutPrefab(ConstPrefab.NEWSPAPER, go => Button(go.transform, "Close", go.GetComponent<NewspaperPopup>().hide));
		Engine.LayoutPrefab(ConstPrefab.FAME_LEVEL_UP, go => Button(go.transform, "Close", go.GetComponent<PopupFameLevelUp>().hide));
		Engine.LayoutPrefab(ConstPrefab.SIDEJOB_RESULT, go => Button(go.transform, "Close", go.GetComponent<PopupSidejob>().hide));
		Engine.LayoutPrefab(ConstPrefab.PROFILE, go => Button(go.transform, "Close", go.GetComponent<ProfilePopup>().close));
		Engine.LayoutPrefab(ConstPrefab.ROUTINE_RESULT, go => Button(go.transform, "Close", go.GetComponent<PopupRoutineQuest>().hide));
		Engine.LayoutPrefab(ConstPrefab.SPIRIT_INFO, go => Button(go.transform, "Confirmation", go.GetComponent<PopupSpiritInfo>().hide));

		// the regeneration popup: the intro's yes regenerates, the rewards' close closes the popup
		Engine.LayoutPrefab(ConstPrefab.REGENERATION, go =>
		{
			RegenerationPopup regeneration = go.GetComponent<RegenerationPopup>();
			Button(regeneration.introPopup, "Yes", regeneration.introPopup.doRegeneration);
			Button(regeneration.rewardsPopup, "Close", regeneration.hide);
		});

		// the recovery popup's buy button refills what it shows; its PopupDestroy is its own, closing it by its close
		Engine.LayoutPrefab(ConstPrefab.HOME_RECOVERY, go =>
		{
			PopupRecovery recovery = go.GetComponent<PopupRecovery>();
			recovery.popupDestroy = Drop(recovery, recovery.popupDestroy, ClosedByItself(go));
			Button(go.transform, "Close", recovery.popupDestroy.Hide);
			EventDelegate.Set(recovery.popupRecoverEnergy.btnBuy.onClick, recovery.doRefillEnergy);
			EventDelegate.Set(recovery.popupRecoverCondition.btnBuy.onClick, recovery.doRefillCondition);
		});

		// the general confirmation: its OK and Cancel (the callers add their callbacks to them) close it by its PopupDestroy
		Engine.LayoutPrefab(ConstPrefab.CONFIRMATION, go =>
		{
			GeneralPopupConfirmation popup = go.GetComponent<GeneralPopupConfirmation>();
			PopupDestroy destroy = go.AddComponent<PopupDestroy>();
			ClosedByItself(go);
			foreach (Transform button in new[] { popup.containerAccept.transform.Find("Button OK"),
				popup.containerAcceptCancel.transform.Find("Button OK"), popup.containerAcceptCancel.transform.Find("Button Cancel") })
				EventDelegate.Set(button.GetComponent<UIButton>().onClick, destroy.Hide);
		});

		// the contract invite's button goes to the contract screen
		Engine.LayoutPrefab(ConstPrefab.CONTRACT_INVITE, go => Button(go.transform, "Contract", go.GetComponent<PopupContractInvite>().hide));

		// the todo list's blocks are one toggle group; its hotlink goes to the picked block's screen
		Engine.LayoutPrefab(ConstPrefab.TODO_CONTENT, go => go.GetComponent<UIToggle>().group = 7);
		Engine.LayoutPrefab(ConstPrefab.TODO, go =>
		{
			EventDelegate.Set(go.GetComponent<TodoPopup>().buttonHotlink.onClick, go.GetComponent<TodoPopup>().go);
			// its close (the closing tween's button) closes it by its PopupDestroy when the tween ends
			EventDelegate.Set(go.GetComponent<TodoPopup>().tweenClose.onFinished, go.AddComponent<PopupDestroy>().Hide);
			ClosedByItself(go);
		});

		// the mail popup: the row template in the list's container (a button holding the subject, the content's
		// first line and the unread mark), the shown mail's labels and its delete button in the detail menu
		Engine.LayoutPrefab(ConstPrefab.MAIL, go =>
		{
			PopupMail mail = go.GetComponent<PopupMail>();
			mail.blockMail.transform.parent = mail.container;
			mail.blockMail.AddComponent<UIButton>();
			new GameObject("Label Subject").AddComponent<UILabel>().transform.parent = mail.blockMail.transform;
			new GameObject("Label Content").AddComponent<UILabel>().transform.parent = mail.blockMail.transform;
			new GameObject("Sprite Unread").AddComponent<UISprite>().transform.parent = mail.blockMail.transform;
			foreach (Component part in new Component[] { mail.labelSubject, mail.labelContent, mail.btnDelete })
				part.transform.parent = mail.menuDetail.transform;
			Button(go.transform, "Close", ClosedByItself(go).Hide);
		});

		// the options popup: a tab (toggle) for each of its menus, the options menu first; the options menu's connect button
		Engine.LayoutPrefab(ConstPrefab.OPTION, go =>
		{
			PopupOptionsMain options = go.GetComponent<PopupOptionsMain>();
			PopupOptionsMenuOption menu = options.menuOption.AddComponent<PopupOptionsMenuOption>();
			EventDelegate.Set(menu.btnConnect.AddComponent<UIButton>().onClick, menu.initConnectAuth);
			options.menuAbout.AddComponent<PopupOptionsMenuAbout>();
			foreach (UIToggle toggle in options.listToggles)
			{
				toggle.group = 2;
				toggle.onChange.Add(new EventDelegate(options.onToggleChange));
			}
			options.listToggles[0].value = true;
			Button(go.transform, "Close", options.close);
		});
		Engine.SetSlots(typeof(PopupOptionsMain), "listToggles", 3);

		// the help popup: its text, its own header over the navigation tree and the chain of pages it opens
		Engine.RegisterPrefab(ConstPrefab.HELP_NAVIGATION, typeof(HelpNavigation));
		foreach (string page in new[] { "Career", "Club", "Match", "Items" }) Engine.RegisterPrefab(HelpPages + page, typeof(HelpContent));
		Engine.LayoutPrefab(ConstPrefab.HELP_BUTTON, go =>
		{
			ChangeHelpMenu button = go.GetComponent<ChangeHelpMenu>();
			button.changeToSubMenu = Drop(button, button.changeToSubMenu, null);
			button.subMenuMain = Drop(button, button.subMenuMain, null);
			EventDelegate.Set(go.AddComponent<UIButton>().onClick, button.Go);
		});
		Engine.LayoutPrefab(ConstPrefab.HELP, go =>
		{
			HelpPopup help = go.GetComponent<HelpPopup>();
			help.helpText.text = "[" + HelpTopic("Career", 1) + "," + HelpTopic("Club", 2) + "," + HelpTopic("Match", 3) + "," + HelpTopic("Items", 1) + "]";
			SubMenuItem prev = HelpPage(help.menuNavigation, "Help", null, help.subMenuMain);
			help.subMenuMain.mainSubMenu = Drop(help.subMenuMain, help.subMenuMain.mainSubMenu, prev);
			HelpMenu menu = help.menuNavigation;
			for (int level = 1; level <= 3; level++)
			{
				GameObject page = go.transform.Find("Menu Page " + level).gameObject;
				HelpMenu next = page.AddComponent<HelpMenu>();
				menu.subMenuNext = Drop(menu, menu.subMenuNext, HelpPage(next, "", prev, help.subMenuMain));
				page.SetActive(false);
				prev = menu.subMenuNext;
				menu = next;
			}
			menu.subMenuNext = Drop(menu, menu.subMenuNext, null);
			Button(go.transform, "Close", help.close);
		});
	}

	// A help menu as the prefab stores it: its sub-menu (title, the one it opens from) under the popup's header.
	static SubMenuItem HelpPage(HelpMenu menu, string name, SubMenuItem prev, SubMenuMain header)
	{
		SubMenuItem item = menu.GetComponent<SubMenuItem>();
		item.subMenuName = name;
		item.prevSubMenu = Drop(item, item.prevSubMenu, prev);
		menu.subMenuMain = Drop(menu, menu.subMenuMain, header);
		return item;
	}

	static string HelpTopic(string page, int level)
	{
		return "{\"name\":\"" + page + "\",\"level\":" + level + ",\"title\":\"Help - " + page + "\",\"prefab\":\"Help Content - " + page + "\"}";
	}

	// A popup whose PopupDestroy closes the popup itself: the placeholder made for its popup reference is taken out.
	static PopupDestroy ClosedByItself(GameObject go)
	{
		PopupDestroy destroy = go.GetComponent<PopupDestroy>();
		Drop(destroy, destroy.popup.transform, null);
		destroy.popup = null;
		return destroy;
	}

	// A reference the prefab file points elsewhere: the blank placeholder made for it is taken out of the prefab.
	static T Drop<T>(Component owner, T placeholder, T reference) where T : Component
	{
		if (placeholder != null && placeholder.transform.parent == owner.transform) placeholder.transform.parent = null;
		return reference;
	}
}

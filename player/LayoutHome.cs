// Scene data of the home scene: the scroll view's pages (one HomeScrollMenu per menu, its notice), their tabs on the
// tab bar in one toggle group that moves the home screen to a page, one button per screen home opens on its page (a
// ChangeScene: HomeScreen's FeatureLock buttons where it names them, locked by their feature), the header navigation's
// panel tween, the compact menu's views hidden until opened, and the profile view's stat rows (one per stat).
using System.Collections.Generic;
using UnityEngine;
using Feature = ConstFeature.FeatureID;
using Page = HomeScrollMenu.Menu;
using Scene = ConstScene.SceneID;

public static partial class Program
{
	static void LayoutHome()
	{
		Engine.SetSlots(typeof(CompactMenuProfile), "statsList", BaseStats.StatString.Length);
		Engine.LayoutScene(ConstScene.HOME, () =>
		{
			HomeScreen home = Find<HomeScreen>();
			Transform tabBar = new GameObject("Tab Bar").transform;
			tabBar.parent = home.transform;
			Dictionary<Page, Transform> pages = new Dictionary<Page, Transform>();
			foreach (Page menu in new[] { Page.FAME, Page.COMPETITION, Page.MATCH, Page.ACTIVITY, Page.OTHERS })
			{
				GameObject page = new GameObject("Page " + menu);
				page.transform.parent = home.scrollMenu.transform;
				pages[menu] = page.transform;
				HomeScrollMenu scroll = page.AddComponent<HomeScrollMenu>();
				scroll.currMenu = menu;
				scroll.toggleMenu.group = 1;
				scroll.toggleMenu.transform.parent = tabBar;
				EventDelegate.Set(scroll.toggleMenu.onChange, home.updateToggle);
				scroll.toggleNotif.SetActive(false);
			}
			foreach (var (scene, menu, featureLock, feature) in new (Scene, Page, FeatureLock, Feature)[] {
				(Scene.CLUB, Page.COMPETITION, home.clubButton, Feature.CLUB),
				(Scene.CONTRACT, Page.COMPETITION, home.contractButton, Feature.CUSTOM),
				(Scene.COMPETITION, Page.COMPETITION, home.competitionButton, Feature.COMPETITION),
				(Scene.CHALLENGE, Page.ACTIVITY, home.challengeButton, Feature.CHALLENGE),
				(Scene.TRAINING, Page.ACTIVITY, null, Feature.CUSTOM),
				(Scene.QUEST, Page.ACTIVITY, null, Feature.CUSTOM),
				(Scene.SIDEJOB, Page.ACTIVITY, home.sidejobButton, Feature.SIDEJOBS),
				(Scene.GIFTBOX, Page.ACTIVITY, null, Feature.CUSTOM),
				(Scene.CARD, Page.OTHERS, null, Feature.CUSTOM),
				(Scene.LOTTERY, Page.OTHERS, null, Feature.CUSTOM),
				(Scene.EQUIPMENT, Page.OTHERS, null, Feature.CUSTOM),
				(Scene.CONSUMABLES, Page.OTHERS, null, Feature.CUSTOM),
				(Scene.PREMIUM, Page.OTHERS, home.premiumButton, Feature.CUSTOM),
				(Scene.SHOP_EQUIP, Page.OTHERS, home.shopequipButton, Feature.SHOPEQUIPMENTS),
				(Scene.FAME_STATUS, Page.FAME, null, Feature.CUSTOM),
				(Scene.FAME_LEADERBOARD, Page.FAME, null, Feature.CUSTOM) })
			{
				UIButton tap = featureLock != null ? featureLock.buttonActive : new GameObject("Button " + scene).AddComponent<UIButton>();
				(featureLock != null ? featureLock.transform : tap.transform).parent = pages[menu];
				if (featureLock != null) Lock(featureLock, feature, tap);
				ChangeScene change = tap.gameObject.AddComponent<ChangeScene>();
				change.sceneID = scene;
				EventDelegate.Set(tap.onClick, change.Go);
			}
			HomeHeaderNavi navi = Find<HomeHeaderNavi>();
			navi.tweener = new GameObject("Panel Navigation").AddComponent<TweenPosition>();
			navi.tweener.transform.parent = navi.transform;
			navi.tweener.enabled = false;
			CompactMenu compact = Find<CompactMenu>();
			compact.containerProfile.gameObject.SetActive(false);
			compact.containerChat.gameObject.SetActive(false);
			compact.colliderObj.SetActive(false);
			// the page arrows; the footer's todo, mail and spirit buttons (on the footer content it lays out); the compact menu's
			// tabs, profile expand and chat (room tabs, send, reconnect bars); the press conference item; the header's
			// energy and condition blocks, each opening its refill
			EventDelegate.Set(home.buttonPrev.AddComponent<UIButton>().onClick, home.prevPage);
			EventDelegate.Set(home.buttonNext.AddComponent<UIButton>().onClick, home.nextPage);
			HomeFooterContent footer = home.footer.addedContent[0].AddComponent<HomeFooterContent>();
			Button(footer, "Todo", footer.showPopupTodo);
			Button(footer, "Mail", footer.showPopupMail);
			HomeCurrencyExt spirit = home.footer.addedContent[0].AddComponent<HomeCurrencyExt>();
			Button(spirit, "Spirit", spirit.OpenPopupSpirit);
			EventDelegate.Set(compact.btnProfile.AddComponent<UIButton>().onClick, compact.toggleProfile);
			EventDelegate.Set(compact.btnChat.AddComponent<UIButton>().onClick, compact.toggleChat);
			Button(compact.containerProfile, "Expand", compact.showProfileExpand);
			CompactMenuChat chat = compact.containerChat;
			Button(chat, "Global", chat.showGlobal);
			Button(chat, "Club", chat.showClub);
			EventDelegate.Set(chat.sendButton.onClick, chat.sendChat);
			foreach (GameObject bar in new[] { chat.chatReconnectGlobal, chat.chatReconnectClub })
				EventDelegate.Set(bar.AddComponent<UIButton>().onClick, chat.reconnect);
			HomeItemPressConference press = home.itemMatch.itemPressConf;
			EventDelegate.Set(press.gameObject.AddComponent<UIButton>().onClick, press.openPressConference);
			Button(home.header, "Energy", home.header.showPopupRefillEnergy);
			Button(home.header, "Condition", home.header.showPopupRefillCondition);
		});
	}
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Popups opened by their prefab path, from the widgets of the home screen that open them.
[Collection("Game")]
public class PopupTests : IDisposable
{
	readonly GameTestHost host = new GameTestHost(false);
	readonly StringWriter errors = new StringWriter();
	/// <summary>
	/// Kept so that Dispose can put the real standard error back after Home has redirected it.
	/// </summary>
	readonly TextWriter stderr = Console.Error;

	public void Dispose() { Console.SetError(stderr); host.Dispose(); }

	/// <summary>
	/// The splash scene goes on to home by itself. The wait needs the home level loaded and the
	/// transition overlay hidden, and one more tick lets the header exist before it is looked up.
	/// </summary>
	HomeHeaderNavi Home()
	{
		host.ReturningUser();
		Application.LoadLevel(ConstScene.SPLASH);
		host.Wait(() => Application.loadedLevelName == ConstScene.HOME && !GeneralTransition.GetInstance().gameObject.activeSelf);
		Engine.Tick();
		Console.SetError(errors);
		return UnityEngine.Object.FindObjectOfType<HomeHeaderNavi>();
	}

	/// <summary>
	/// Two ticks give a newly instantiated popup time to start before the lookup. Assert.NotNull
	/// fails the test when no such object exists.
	/// </summary>
	static T Opened<T>() where T : UnityEngine.Object
	{
		Engine.Tick();
		Engine.Tick();
		T popup = UnityEngine.Object.FindObjectOfType<T>();
		Assert.NotNull(popup);
		return popup;
	}

	/// <summary>
	/// No frame is ticked here, so callers tick themselves when the result needs one.
	/// </summary>
	static void Click(Component widget) { UICamera.Notify(widget.gameObject, "OnClick", null); }

	[Fact]
	public void Options_OpenFromTheHeaderAndGenerateATransferCode()
	{
		Click(Home().btnOption);
		PopupOptionsMain options = Opened<PopupOptionsMain>();
		PopupOptionsMenuOption menu = options.menuOption.GetComponent<PopupOptionsMenuOption>();
		Assert.True(menu.gameObject.activeInHierarchy);
		Assert.False(options.menuAbout.activeSelf);
		// The second tab toggle should show the about page after one tick. Turning the first
		// toggle back on returns to the options page so its transfer button can be clicked.
		options.listToggles[1].value = true;
		Engine.Tick();
		Assert.True(options.menuAbout.activeSelf);
		Assert.Equal(Localization.Get("0000 Game - Title"), options.menuAbout.GetComponent<PopupOptionsMenuAbout>().labelGameTitle.text);
		options.listToggles[0].value = true;

		Click(menu.btnTransfer);
		PopupGenerateTransferCode popup = Opened<PopupGenerateTransferCode>();
		Assert.Equal(UserSelf.GetInstance().getFullName(), popup.labelNameContent.text);
		Click(popup.btnGenerateCode);
		// Generating a code waits on a request, so the test waits for the result view instead of
		// ticking a fixed number of times.
		host.Wait(() => popup.menuResultCode.activeSelf);

		Assert.NotEqual("", popup.labelCode.text);
		Assert.Equal("", errors.ToString());
	}

	[Fact]
	public void Help_OpensFromTheHeaderAndLeadsFromATopicToItsSubTopic()
	{
		Click(Home().btnHelp);
		HelpPopup help = Opened<HelpPopup>();
		HelpNavigation tree = Opened<HelpNavigation>();
		// The topic is picked by its label text, so the order of the toggles does not matter.
		UIToggle career = tree.GetComponentsInChildren<UIToggle>().First(t => t.GetComponentInChildren<UILabel>().text == "Career");
		career.value = true;
		Click(help.viewButton);
		HelpContent page = Opened<HelpContent>();
		// The navigation tree is itself a HelpContent and Opened returns any match, so this makes
		// sure the page found is the topic page.
		Assert.False(page is HelpNavigation);
		ChangeHelpMenu club = page.GetComponentInChildren<ChangeHelpMenu>();
		Assert.Equal("Club", club.transform.Find("Label Help").GetComponent<UILabel>().text);
		Engine.Tick();
		Click(club);

		// Only active breadcrumb labels are compared, one for each level visited.
		Assert.Equal(new[] { "Help", "Help - Career", "Help - Club" }, help.subMenuMain.indicatorLabels.Where(l => l.gameObject.activeSelf).Select(l => l.text));
		Assert.Equal("", errors.ToString());
		Click(help.transform.Find("Button Close"));
		Engine.Tick();
		// Closing help must also release the sub-menu root that the help popup set up.
		Assert.True(SubMenuMain.GetThis() == null);
	}

	[Fact]
	public void Home_ShowsTheTutorialAndOpensTheTodoListAndMailFromItsFooter()
	{
		Home();
		// A returning user's home opens the tutorial popup. Single also catches the script being
		// attached twice.
		Assert.Single(Opened<PopupDestroy>().gameObject.GetComponents<PopupDestroy>());
		HomeFooterContent footer = UnityEngine.Object.FindObjectOfType<HomeScreen>().footer.getFooterContent<HomeFooterContent>(0);
		Click(footer.transform.Find("Button Todo"));
		TodoPopup todo = Opened<TodoPopup>();
		Assert.Equal(new[] { "0000 ToDo - Header Routine", "0000 ToDo - Header Match", "0000 ToDo - Header Quest" },
			new[] { todo.labelRoutine.text, todo.labelMatch.text, todo.labelQuest.text });
		Click(todo.tweenClose);
		Engine.Tick();
		// Instantiated prefabs get "(Clone)" added to their names, so the closed popup is searched
		// for under that name.
		Assert.Null(GameObject.Find("Popup General - Todo List(Clone)"));

		// the seed's two mails, unread; reading one clears its mark, reading both the footer's notice
		Click(footer.transform.Find("Button Mail"));
		PopupMail mail = Opened<PopupMail>();
		Assert.Equal(new[] { "Welcome", "Training tips" }, MailRows(mail).Select(r => r.transform.Find("Label Subject").GetComponent<UILabel>().text));
		// The rows are read again after every action, since the list can be rebuilt.
		Click(MailRows(mail)[0]);
		Engine.Tick();
		Assert.Equal("Welcome to Rio! Your club is waiting.", mail.labelContent.text);
		Assert.Equal(new[] { false, true }, MailRows(mail).Select(r => r.transform.Find("Sprite Unread").gameObject.activeSelf));
		Assert.Equal(1, MailGetter.GetInstance().getUnreadMail());
		Assert.True(footer.iconNotifMail.activeSelf);
		Click(MailRows(mail)[1]);
		Assert.False(footer.iconNotifMail.activeSelf);

		// a deleted mail stays deleted when the list is fetched again from the server
		Click(mail.btnDelete);
		Engine.Tick();
		Assert.Equal(new[] { "Welcome" }, MailRows(mail).Select(r => r.transform.Find("Label Subject").GetComponent<UILabel>().text));
		Click(mail.transform.Find("Button Close"));
		Engine.Tick();
		Assert.Null(GameObject.Find("Popup Mail(Clone)"));
		// Dropping the mail getter makes the next open fetch the list from the server, which is
		// the fetch the deletion has to survive.
		MailGetter.Destroy();
		Click(footer.transform.Find("Button Mail"));
		mail = Opened<PopupMail>();
		// The fetch takes frames, so the test waits for rows instead of ticking a fixed count.
		host.Wait(() => MailRows(mail).Length > 0);
		Assert.Equal(new[] { "Welcome" }, MailRows(mail).Select(r => r.transform.Find("Label Subject").GetComponent<UILabel>().text));
		Assert.Equal("", errors.ToString());
	}

	/// <summary>
	/// Every UIButton under the list container is taken as a row.
	/// </summary>
	static UIButton[] MailRows(PopupMail mail) { return mail.container.GetComponentsInChildren<UIButton>(); }

	[Fact]
	public void Popups_OpenFromTheirPathsWithTheirScripts_EachCloseClosesItsPopup()
	{
		Home();
		// each with its script; one with a close of its own is closed by it, the others are taken away
		foreach (var (path, script, close) in new[] {
			(ConstPrefab.INPUT_TRANSFER_CODE, typeof(PopupInputTransferCode), ""), (ConstPrefab.LOAD_EXISTING_BIND_ACCOUNT, typeof(PopupConfirmLoadExistingAccount), ""),
			(ConstPrefab.SPIRIT_INFO, typeof(PopupSpiritInfo), "Button Confirmation"), (ConstPrefab.SHOP_RESTOCK, typeof(PopupShopRestock), ""),
			(ConstPrefab.CONTRACT_INVITE, typeof(PopupContractInvite), ""), (ConstPrefab.PROFILE, typeof(ProfilePopup), "Button Close"),
			(ConstPrefab.REGENERATION, typeof(RegenerationPopup), ""), (ConstPrefab.HOME_RECOVERY, typeof(PopupRecovery), "Button Close"),
			(ConstPrefab.CLUB_MINI, typeof(ClubMiniPopup), "Button Close"), (ConstPrefab.HOME_TUTORIAL, typeof(PopupDestroy), "Button Close"),
			(ConstPrefab.LOADING, typeof(PopupDestroy), "Retry Box/Container Popup/Button Confirmation") })
		{
			// An empty close path means the popup has no close of its own, so it is destroyed
			// directly. Otherwise its close widget is clicked by path.
			GameObject popup = UtilGeneral.ShowPrefab(path);
			Engine.Tick();
			Engine.Tick();
			Assert.Single(popup.GetComponents(script));
			if (close == "") UnityEngine.Object.Destroy(popup);
			else
			{
				Click(popup.transform.Find(close));
				Engine.Tick();
				// A destroyed engine object compares equal to null. The path is passed as the
				// message to name the entry that failed.
				Assert.True(popup == null, path);
			}
		}
		Assert.Equal("", errors.ToString());
	}
}

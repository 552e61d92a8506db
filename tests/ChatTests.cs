using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The home screen's chat panel against the chat server stand-in.
[Collection("Game")]
public class ChatTests : IDisposable
{
	/// <summary>
	/// Built without login, since the test sets up its own returning user and starts the game from
	/// the splash.
	/// </summary>
	readonly GameTestHost host = new GameTestHost(false);

	public void Dispose() { host.Dispose(); }

	/// <summary>
	/// Sends OnClick straight to the widget without running a frame, so callers tick or wait
	/// themselves.
	/// </summary>
	static void Click(GameObject widget) { UICamera.Notify(widget, "OnClick", null); }

	// types a message and taps send, once the send button has followed the room's connection (a frame)
	static void Send(CompactMenuChat chat, string text)
	{
		chat.textInput.value = text;
		Engine.Tick();
		Click(chat.sendButton.gameObject);
	}

	string Member(string name, string club)
	{
		return (string)host.Server.Chat.Handle("connect", new JObject { ["name"] = name, ["generation"] = "1", ["club"] = club })["member"];
	}

	// A room's shown items: its pool's items (the pool list lends them to the scroll view) that are active.
	static bool Shows(CompactMenuChat chat, string pool, string name, string message)
	{
		// Inactive items are searched too, then filtered on activeSelf, because the pools keep
		// unused items hidden.
		return chat.GetComponentsInChildren<ChatItemMessage>(true).Any(i => i.gameObject.activeSelf && i.name.StartsWith(pool)
			&& i.transform.Find("Label Chat").GetComponent<UILabel>().text == message
			&& i.transform.Find("Label Player").GetComponent<UILabel>().text == name);
	}

	[Fact]
	public void Chat_MessageShowsInItsRoom_AndAClubMessageReachesOnlyTheClubsMembers()
	{
		host.ReturningUser();
		Application.LoadLevel(ConstScene.SPLASH);
		host.Wait(() => Application.loadedLevelName == ConstScene.HOME && !GeneralTransition.GetInstance().gameObject.activeSelf);
		CompactMenu menu = UnityEngine.Object.FindObjectOfType<CompactMenu>();
		Click(menu.btnChat);
		CompactMenuChat chat = menu.containerChat;
		host.Wait(() => chat.chatReconnectGlobal.activeSelf);
		Click(chat.chatReconnectGlobal);
		host.Wait(() => ChatServer.GetInstance().isClubConnected());
		UserSelf user = UserSelf.GetInstance();
		string mate = Member("Mate", user.clubDetails.clubID), rival = Member("Rival", "CLUB_OTHER");

		Send(chat, "Hello all");
		host.Wait(() => Shows(chat, "contentListGlobal", user.getFullName(), "Hello all"));
		Click(chat.transform.Find("Button Club").gameObject);
		Send(chat, "Hello club");
		host.Wait(() => Shows(chat, "contentListClub", user.getFullName(), "Hello club"));
		host.Server.Chat.Handle("send", new JObject { ["member"] = mate, ["room"] = "club", ["message"] = "Hi back" });
		host.Wait(() => Shows(chat, "contentListClub", "Mate", "Hi back"));

		// Mate, in the user's club, received both rooms in order, while Rival, in another club,
		// received only the global message.
		Assert.Equal(new[] { "global:Hello all", "club:Hello club", "club:Hi back" }, Inbox(mate));
		Assert.Equal(new[] { "global:Hello all" }, Inbox(rival));
		Assert.False(Shows(chat, "contentListGlobal", "Mate", "Hi back"));
	}

	string[] Inbox(string member)
	{
		JArray got = (JArray)host.Server.Chat.Handle("poll", new JObject { ["member"] = member });
		// Each polled entry becomes type:text, with the text taken from element 4 of its data
		// array, e.g. club:Hi back.
		return got.Select(m => (string)m["type"] + ":" + (string)m["data"][4]).ToArray();
	}
}

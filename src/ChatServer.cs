using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

// The chat connection to the chat server (ConfigUrl.ChatURL): connecting joins the global room and the
// club's room; a message is sent to a room; what the rooms hand this member is polled on the frame loop
// and kept in the message queue, and pushed to the chat panel.
public class ChatServer {

	private const float POLL_DELAY = 1f;

	public class MessageData {
		public string type;
		public JArray data;
	}

	private static ChatServer Instance;

	private List<MessageData> messageQueue;
	private bool globalConnected;
	private bool clubConnected;
	private bool processing;
	private string memberID;

	public ChatServer() {
		messageQueue = new List<MessageData>();
		globalConnected = false;
		clubConnected = false;
	}

	public static ChatServer GetInstance() {
		if (Instance == null) {
			Instance = new ChatServer();
		}
		return Instance;
	}

	public static void Destroy() {
		if (Instance != null) {
			Instance.serverDisconnect();
		}
		Instance = null;
	}

	public List<MessageData> getMessageQueue() {
		return messageQueue;
	}

	public bool isProcessing() {
		return processing;
	}

	public bool isConnected() {
		return globalConnected;
	}

	public bool isGlobalConnected() {
		return globalConnected;
	}

	public bool isClubConnected() {
		return clubConnected;
	}

	// the club room needs a club ("-" is a free agent)
	public void serverConnect(string name, int generation, string clubID) {
		bool hasClub = !string.IsNullOrEmpty(clubID) && clubID != "-";
		JObject req = new JObject();
		req["name"] = name;
		req["generation"] = generation.ToString();
		req["club"] = hasClub ? clubID : "-";

		serverDisconnect();
		processing = true;
		MainLoader.StartSystemCoroutine(connect(req, hasClub));
	}

	public void serverDisconnect() {
		globalConnected = false;
		clubConnected = false;
		memberID = null;
		messageQueue.Clear();
	}

	public void chatGlobal(string message) {
		send("global", message);
	}

	public void chatClub(string message) {
		send("club", message);
	}

	private void send(string room, string message) {
		JObject req = new JObject();
		req["member"] = memberID;
		req["room"] = room;
		req["message"] = message;
		MainLoader.StartSystemCoroutine(request("send", req, null));
	}

	private IEnumerator connect(JObject req, bool hasClub) {
		JToken reply = null;
		yield return request("connect", req, data => reply = data);
		processing = false;
		if (reply == null) {
			yield break;
		}

		string member = (string)reply["member"];
		memberID = member;
		globalConnected = true;
		clubConnected = hasClub;

		JObject poll = new JObject();
		poll["member"] = member;
		while (memberID == member) {
			reply = null;
			yield return request("poll", poll, data => reply = data);
			if (memberID != member) {
				yield break;
			}
			if (reply == null) {
				serverDisconnect();
				yield break;
			}
			foreach (JObject msg in (JArray)reply) {
				MessageData msgData = new MessageData();
				msgData.type = (string)msg["type"];
				msgData.data = (JArray)msg["data"];
				messageQueue.Add(msgData);
				CompactMenuChat.Push(msgData);
			}
			yield return new WaitForSeconds(POLL_DELAY);
		}
	}

	// onReply gets the chat server's answer; a failed request only logs
	private IEnumerator request(string route, JObject req, System.Action<JToken> onReply) {
		WWWForm form = new WWWForm();
		form.AddField("chatrequest", req.ToString(Newtonsoft.Json.Formatting.None));
		using (WWW connection = new WWW(ConfigUrl.ChatURL + route, form)) {
			yield return connection;
			if (!string.IsNullOrEmpty(connection.error)) {
				Debug.LogWarning("Chat " + route + " failed: " + connection.error);
			} else if (onReply != null) {
				onReply(JToken.Parse(connection.text));
			}
		}
	}
}

using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

// The chat connection. No chat server runs beside the game server, so connecting only marks the
// rooms connected and no message ever arrives.
public class ChatServer {

	public class MessageData {
		public string type;
		public JArray data;
	}

	private static ChatServer Instance;

	private List<MessageData> messageQueue;
	private bool globalConnected;
	private bool clubConnected;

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

	// connecting is immediate, so nothing is ever in progress
	public bool isProcessing() {
		return false;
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
		Debug.Log("Chat connect: " + name + " gen " + generation + " club " + clubID);
		globalConnected = true;
		clubConnected = !string.IsNullOrEmpty(clubID) && clubID != "-";
	}

	public void serverDisconnect() {
		globalConnected = false;
		clubConnected = false;
		messageQueue.Clear();
	}

	public void chatGlobal(string message) {
		Debug.Log("Chat global: " + message);
	}

	public void chatClub(string message) {
		Debug.Log("Chat club: " + message);
	}
}

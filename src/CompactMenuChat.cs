/*
 * Two-room chat panel (global and club) fed by ChatServer. Messages reach the panel through the
 * static Push, which locks the shared NewMessage list so other threads can add to it; Update
 * drains that list each frame into checkMessage. checkMessage parses each message into ChatData
 * with the newest first, measures its box height, rebuilds the Y offsets and grows a recycled
 * scroll view of 15 pooled items per room. Reset must run before Push or Awake, because NewMessage
 * starts as null. Update also shows the reconnect bar once when the server is idle and
 * disconnected, and enables the send button only while the current room is connected.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class CompactMenuChat : MonoBehaviour {

    public class ChatData
    {
        public string type;
        public int date;
        public string name;
        public string generation;
        public string clubID;
        public string message;
        /// <summary>
        /// Height of this message's item, set by adjustChatData. adjustPosY sums these heights to
        /// stack the items.
        /// </summary>
        public float boxHeight;
    }

    /// <summary>
    /// Pool size per room. The scroll helper reuses these items instead of creating one per
    /// message.
    /// </summary>
    private const int CONTENT_COUNT = 15;
    private const int ITEM_HEIGHT = 125;
    private const int CONTENT_MIDDLE_BOUND = 5;

    private const float DELAY = 1f;

    private const string CONNECTED = "_connected_";
    private const string DISCONNECTED = "_disconnected_";

    /// <summary>
    /// Shared between Push and Update, so it is only changed under a lock on itself. It is null
    /// until Reset is called.
    /// </summary>
    private static List<ChatServer.MessageData> NewMessage;

    private ChatServer chatServer;
    private bool isRoomGlobal;

    /// <summary>
    /// One-shot latch: Update clears it after it shows the reconnect bar, and reconnect sets it
    /// again.
    /// </summary>
    public static bool checkDisconnect = true;

    public static void Reset()
    {
        NewMessage = new List<ChatServer.MessageData>();
    }

    public static void Push(ChatServer.MessageData msgData)
    {
        lock (NewMessage)
        {
            NewMessage.Add(msgData);
        }
    }

    //========================
    // Public Variable
    //========================
    public UIInput textInput;
    public UIButton sendButton;

	public UIPanel panelGlobal;
	public Transform containerGlobal;
	public List<GameObject> contentListGlobal;
    public GameObject chatReconnectGlobal;

	public UIPanel panelClub;
	public Transform containerClub;
	public List<GameObject> contentListClub;
    public GameObject chatReconnectClub;

    public UILabel dummyLabel;

    //========================
    // Private Variable
    //========================
    private List<ChatData> dataGlobal;
    /// <summary>
    /// Y offset of each message, by index into dataGlobal. It gains one entry per message and is
    /// filled in by adjustPosY.
    /// </summary>
    private List<float> posYGlobal;
	private UtilScrollViewCustom scrollControlGlobal;

    private List<ChatData> dataClub;
    private List<float> posYClub;
	private UtilScrollViewCustom scrollControlClub;

	//========================
    // MonoBehaviour Methode
    //========================
	void Awake()
	{
        chatServer = ChatServer.GetInstance();
        isRoomGlobal = true;

        checkDisconnect = true;

		dataGlobal = new List<ChatData>();
		dataClub = new List<ChatData>();

		posYGlobal = new List<float>();
		posYClub = new List<float>();

        textInput.onValidate = chatValidate;

		// Pads the pool to CONTENT_COUNT by cloning the first item, so contentListGlobal needs at
		// least one item set in the inspector.
		for (int i = contentListGlobal.Count; i < CONTENT_COUNT; i++) {
			GameObject item = (GameObject) Instantiate(contentListGlobal[0]);
			item.transform.parent = containerGlobal;
			contentListGlobal.Add(item);
		}

		scrollControlGlobal = new UtilScrollViewCustom(panelGlobal,
			0, // Column 
			CONTENT_MIDDLE_BOUND, // Content in Center to Start Calculate
			ITEM_HEIGHT, // Height of One Item
			contentListGlobal, // Content
			releaseContent, // Function Call While Content Release
			fillContentGlobal // Function Call While Fill Content
			);
		// When a drag ends, the scroll helper repositions the pooled items.
		panelGlobal.GetComponent<UIScrollView>().onDragFinished = scrollControlGlobal.adjustView;

		for (int i = contentListClub.Count; i < CONTENT_COUNT; i++) {
			GameObject item = (GameObject) Instantiate(contentListClub[0]);
			item.transform.parent = containerClub;
			contentListClub.Add(item);
		}

		scrollControlClub = new UtilScrollViewCustom(panelClub,
			0, // Column 
			CONTENT_MIDDLE_BOUND, // Content in Center to Start Calculate
			ITEM_HEIGHT, // Height of One Item
			contentListClub, // Content
			releaseContent, // Function Call While Content Release
			fillContentClub // Function Call While Fill Content
			);
		panelClub.GetComponent<UIScrollView>().onDragFinished = scrollControlClub.adjustView;

        // Replays messages the server already has queued, then drops anything that was pushed
        // before this panel existed.
        checkMessage(chatServer.getMessageQueue());
        NewMessage.Clear();
	}

    void OnApplicationQuit()
    {
        chatServer.serverDisconnect();
    }

	void Update()
    {
        if (NewMessage.Count > 0)
        {
            lock (NewMessage)
            {
                checkMessage(NewMessage);
                NewMessage.Clear();
            }
        }

        // Only reports a disconnect when the server is not in the middle of connecting, and only
        // once per latch.
        if (checkDisconnect && !chatServer.isProcessing() && !chatServer.isConnected())
        {
            showReconnect(true);
            checkDisconnect = false;
        }

        sendButton.isEnabled = isRoomGlobal ? chatServer.isGlobalConnected() : chatServer.isClubConnected();
    }

    //========================
    // Button Callback
    //========================

	public void showGlobal(){
		isRoomGlobal = true;

		panelGlobal.gameObject.SetActive(true);
		panelClub.gameObject.SetActive(false);
	}

	public void showClub(){
		isRoomGlobal = false;

		panelGlobal.gameObject.SetActive(false);
		panelClub.gameObject.SetActive(true);
	}

    public void showReconnect(bool show)
    {
        chatReconnectGlobal.SetActive(show);
        chatReconnectClub.SetActive(show);

        Vector3 pos;
        if (show)
        {
            // With the reconnect bar shown, the message containers sit at y 170, 82 units lower
            // than the normal 252, to make room for it.
            pos = new Vector3(-4f, 170);
        }
        else
        {
            pos = new Vector3(-4f, 252);
        }
        containerGlobal.localPosition = pos;
        containerClub.localPosition = pos;
    }

    public void sendChat()
    {
        // Empty input sends nothing. The text goes to the room on screen and the field is cleared
        // after sending.
        if (textInput.value.Length > 0)
        {
            if (isRoomGlobal)
            {
                chatServer.chatGlobal(textInput.value);
            }
            else
            {
                chatServer.chatClub(textInput.value);
            }
            this.textInput.value = string.Empty;
        }
    }

    /// <summary>
    /// Clears both rooms and hides the bar before reconnecting with the user's name, generation and
    /// club ID, then re-arms the disconnect check.
    /// </summary>
    public void reconnect()
    {
        dataGlobal.Clear();
        dataClub.Clear();
        posYGlobal.Clear();
        posYClub.Clear();
        this.adjustGlobal();
        this.adjustClub();
        showReconnect(false);

        UserSelf user = UserSelf.GetInstance();

        chatServer.serverConnect(user.getFullName(), user.generation, user.clubDetails.clubID);

        checkDisconnect = true;
    }

    //========================
    // Personal Method
    //========================

	#region Scroll & Adjust

    //========================
    // Global Scroll
    //========================
    private void adjustGlobal()
    {
        // Only grows the pool for new messages, then refreshes the view and resizes the collider.
        // The else branch empties the view after the data has been cleared.
        if (dataGlobal.Count > scrollControlGlobal.filledContent.Count)
        {
            scrollControlGlobal.expandContentCount(dataGlobal.Count - scrollControlGlobal.filledContent.Count, true);
            scrollControlGlobal.refresh();
            readjustColliderGlobal();
        }
        else if (dataGlobal.Count == 0 && scrollControlGlobal.filledContent.Count > 0)
        {
            scrollControlGlobal.adjustContentCount(0);
        }
    }

    private void fillContentGlobal(GameObject content, int index)
    {
        ChatItemMessage itemMessage = content.GetComponent<ChatItemMessage>();

        itemMessage.setData(dataGlobal[index]);
        itemMessage.refresh();

        // Items are placed downward at negative Y, so with offsets 0 and 100 the first two items
        // sit at y 0 and y -100.
        content.transform.localPosition = new Vector3(0, -posYGlobal[index]);
        content.transform.localScale = Vector3.one;
        content.SetActive(true);
    }

    private void releaseContent(GameObject content, int index)
    {
        content.SetActive(false);
    }

    private void readjustColliderGlobal()
    {
        // Uses the last message's offset plus its box height, with a floor of 497, so the scroll
        // area never shrinks below that height.
        containerGlobal.GetComponent<UIWidget>().height = (int) Mathf.Max(497f, posYGlobal[posYGlobal.Count - 1] + dataGlobal[dataGlobal.Count - 1].boxHeight);

        NGUITools.UpdateWidgetCollider(containerGlobal.GetComponent<BoxCollider>(), true);
        panelGlobal.GetComponent<UIScrollView>().UpdateScrollbars(true);
    }

    //========================
    // Club Scroll
    //========================
    private void adjustClub()
    {
        // Adjust Container Count & Scroll View's Position
        if (dataClub.Count > scrollControlClub.filledContent.Count)
        {
            // Adjust
            scrollControlClub.expandContentCount(dataClub.Count - scrollControlClub.filledContent.Count, true);
            scrollControlClub.refresh();
            readjustColliderClub();
        }
        else if (dataClub.Count == 0 && scrollControlClub.filledContent.Count > 0)
        {
            scrollControlClub.adjustContentCount(0);
		}
    }

    private void fillContentClub(GameObject content, int index)
    {
        ChatItemMessage itemMessage = content.GetComponent<ChatItemMessage>();

        itemMessage.setData(dataClub[index]);
        itemMessage.refresh();
        
        content.transform.localPosition = new Vector3(0, -posYClub[index]);
        content.transform.localScale = Vector3.one;
        content.SetActive(true);
    }

    private void readjustColliderClub()
    {
        containerClub.GetComponent<UIWidget>().height = (int) Mathf.Max(497f, posYClub[posYClub.Count - 1] + dataClub[dataClub.Count - 1].boxHeight);

        NGUITools.UpdateWidgetCollider(containerClub.GetComponent<BoxCollider>(), true);
        panelClub.GetComponent<UIScrollView>().UpdateScrollbars(true);
    }

	#endregion

    /// <summary>
    /// Accepts only printable ASCII characters, codes 32 to 126. Anything else returns '\0', which
    /// NGUI's input validation treats as rejected, so the character is not added.
    /// </summary>
    private char chatValidate(string text, int charIndex, char addedChar)
    {
        if (addedChar >= 32 && addedChar <= 126)
        {
            return addedChar;
        }
        return '\0';
    }

    /// <summary>
    /// Recalculates offsets and adjusts the scroll view only for the rooms that actually received a
    /// message in this batch.
    /// </summary>
    private void checkMessage(List<ChatServer.MessageData> messageQueue)
    {
        int queueCount = messageQueue.Count;
        bool global = false, club = false;

        for (int i = 0; i < queueCount; i++)
        {
            ChatServer.MessageData msgData = messageQueue[i];
            
            onMessage(msgData.type, msgData.data);

            if (msgData.type == "global")
            {
                global = true;
            }
            else if (msgData.type == "club")
            {
                club = true;
            }
        }

        if (global)
        {
            // Count posY
            adjustPosY(dataGlobal, posYGlobal);

            // Adjust Scroll
            this.adjustGlobal();
        }

        if (club)
        {
            // Count posY
            adjustPosY(dataClub, posYClub);

            // Adjust Scroll
            this.adjustClub();
        }

        Debug.Log("Check Message Completed");
    }

    /// <summary>
    /// msg is expected to hold date, name, generation, club ID and message at indices 0 to 4.
    /// Control messages such as disconnects or dual login are only logged.
    /// </summary>
    private void onMessage(string type, JArray msg)
    {
        ChatData data = new ChatData();
        data.type = type;

        int date;
        string name, generation, clubID, message;

        switch (type)
        {
            case "global":
                date = (int) msg[0];
                name = (string) msg[1];
                generation = (string) msg[2];
                clubID = (string) msg[3];
                message = (string) msg[4];

                data.date = date;
                data.name = name;
                data.generation = generation;
                data.clubID = clubID;
                data.message = message;
                
                this.adjustChatData(data);

                // The newest message goes to index 0, so it appears at the top. The matching
                // offset entry is added as 0 and recalculated later by adjustPosY.
                dataGlobal.Insert(0, data);
                posYGlobal.Add(0f);

                Debug.Log("Global Message: " + data.message);
                break;
            case "club":
                date = (int) msg[0];
                name = (string) msg[1];
                generation = (string) msg[2];
                clubID = (string) msg[3];
                message = (string) msg[4];

                data.date = date;
                data.name = name;
                data.generation = generation;
                data.clubID = clubID;
                data.message = message;
                
                this.adjustChatData(data);

                dataClub.Insert(0, data);
                posYClub.Add(0f);

                Debug.Log("Club Message: " + data.message);
                break;
            case "!disconnect":
                Debug.Log("Force DC Message");
                break;
            case "!g_disconnect":
                Debug.Log("Global DC Message");
                break;
            case "~duallogin":
                Debug.Log("Dual Login Message");
                break;
            default:
                Debug.Log("Other Message [" + type + "]:\n" + msg.ToString());
                break;
        }
    }

    private void adjustChatData(ChatData data)
    {
        dummyLabel.text = data.message;
        // The hidden dummyLabel wraps the text to measure its height. A label 40 units tall gives
        // a box height of 113.5.
        data.boxHeight = 73.5f + dummyLabel.height;
    }

    private void adjustPosY(List<ChatData> dataList, List<float> posYList)
    {
        // Cumulative offsets: with box heights 100 and 120, the first two items get offsets 0 and
        // 100.
        posYList[0] = 0;
        for (int i = 1; i < dataList.Count; i++)
        {
            posYList[i] = posYList[i - 1] + dataList[i - 1].boxHeight;
        }
    }
}

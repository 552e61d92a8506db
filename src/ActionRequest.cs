/*
 * Queues game actions and sends them to the server in batches, one connection at a time, driven by
 * a small state machine. Background actions queued by addAction go along with every request. A
 * foreground request from requestData shows the front loader, while side requests from
 * requestSideData wait in their own queue. Each send starts a response coroutine and a timeout
 * coroutine, and whichever finishes first stops the other. On success the sent actions leave the
 * stack, the callback gets ret_type and ret_data, and nextConnection picks the next pending
 * request or goes idle; failures end in a retry or relogin popup.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ActionRequest {

	#region Error Constants
    /// <summary>
    /// Error kinds passed to handleError: timeout and connection errors lead to a retry popup, and
    /// every other kind leads to a relogin popup with the error text.
    /// </summary>
    private const int   ERROR_NONE = -1;
    private const int	ERROR_JSON = 0;
    private const int	ERROR_TIMEOUT = 1;
    private const int	ERROR_DATA = 2;   
    private const int   ERROR_CONNECTION = 3;
    private const int   ERROR_SESSKEY = 4;
	#endregion

	#region State Constants
	/// <summary>
	/// IDLE means nothing is in flight; BACK, SIDE and FRONT mean a background, side or foreground
	/// send is running; FRONT_BACK and FRONT_SIDE mean a foreground request is parked in nextData
	/// behind a running background or side send.
	/// </summary>
	private const int	STATE_STOP = -1;
	private const int	STATE_IDLE = 0;
	private const int	STATE_BACK = 1;
    private const int   STATE_SIDE = 4;
    private const int	STATE_FRONT = 3;  
	private const int	STATE_FRONT_BACK = 2;
    private const int   STATE_FRONT_SIDE = 5;    
	#endregion

	#region Constants
	/// <summary>
	/// numRetry starts at this value and the timeout routine pre-decrements it, so with 1 the first
	/// timeout gives 0 and goes straight to the error popup without an automatic resend.
	/// </summary>
	public const int		RETRY_COUNT = 1;
	public const float		TIMEOUT_DUR = 30.0f;
	#endregion

	#region Define Action Data
	private const string		DEFAULT_RET_TYPE = "";
	/// <summary>
	/// req_data sent with background batches that carry only the action stack.
	/// </summary>
	private const string		DEFAULT_REQ_DATA = "none";
	#endregion

    private static ActionRequest Instance;

    public delegate void RequestCallback(string type, JObject data);

	#region Static Variables
	public class ActData {
		public ActData() {}
    }
    public class QuestActData : ActData {
        public List<string> trackquest = new List<string>();
    }
	/// <summary>
	/// One queued action; getActionRequestData serializes it and signs it into the string kept in
	/// actionStack.
	/// </summary>
	private class ActionRequestData {
		public string			act_id;
		public string			act_type;
		public ActData			act_data;
		public int				timestamp;
	}
	
	/// <summary>
	/// Body of every post: the session, the request string and all pending action strings,
	/// serialized to JSON and Base64 encoded into the "batchrequest" form field.
	/// </summary>
	private class BatchRequestData {
        public string           user_id;
        public string           sess_key;
		public string			req_data;
		public List<string>	action = new List<string> ();
	}
	
	/// <summary>
	/// Server reply; an error of "#0" takes the success path.
	/// </summary>
	private class ActionResponseData {
		public string			error = String.Empty;
		public string			ret_type = String.Empty;		
		public JObject	ret_data;
    }
    #endregion

    #region Variables
    private string   					userID;
    private string   					sessKey;

    /// <summary>
    /// Every send carries the whole list, and success removes only the first currentSend entries,
    /// so actions added while a send is in flight go out with the next batch.
    /// </summary>
    private List<string>         		actionStack;
    private int							state;
    private int							numRetry;
    private bool						isFront;
    /// <summary>
    /// While set, isRequestDataReady is false; only retry or reset clears it.
    /// </summary>
    private bool 						isErrorShown;

	private int							currentSend;
	/// <summary>
	/// Last payload and callback sent, reused by retryConnection and swapped for blankCallback when
	/// a side load is cancelled.
	/// </summary>
	private string						currentData;
	private RequestCallback				currentCallback;
    /// <summary>
    /// Queued side requests; data and callback lists are kept in step by index.
    /// </summary>
    private List<string>                 sideNextData;
    private List<RequestCallback>        sideNextCallback;
    /// <summary>
    /// Foreground request parked while a background or side send finishes.
    /// </summary>
    private string						nextData;
	private RequestCallback				nextCallback;

	/// <summary>
	/// Kept in fields so each routine can stop the other.
	/// </summary>
	private IEnumerator					connectionRoutine;
	private IEnumerator					timeoutRoutine;
    private IEnumerator                 holdRoutine;
	#endregion

    // CREATE
    public ActionRequest()
	{ 
		this.reset();
	}

	/// <summary>
	/// Creates the shared instance lazily; after Destroy the next call builds a fresh one.
	/// </summary>
	public static ActionRequest GetInstance()	{
		if(Instance == null) { Instance = new ActionRequest(); }
		return Instance;
	}

	
	public static void Destroy()				{ Instance = null; }

	/// <summary>
	/// Returns to idle and empties all queues; it does not stop running coroutines or clear the
	/// session.
	/// </summary>
	public void reset()
	{
		this.state 					= STATE_IDLE;
		this.isFront 				= false;
        this.isErrorShown           = false;
		this.currentSend 			= 0;
		this.numRetry				= 0;
		this.actionStack			= new List<string>();
		this.currentData			= String.Empty;
		this.nextData				= String.Empty;
        this.sideNextData           = new List<string>();
		this.currentCallback		= null;
		this.nextCallback			= null;
        this.sideNextCallback = new List<RequestCallback>();
    }

    public void setUserSession(string id, string key)
    {
        this.userID = id;
        this.sessKey = key;
    }
    
    /// <summary>
    /// True exactly in the states where requestData and requestSideData accept a call without
    /// throwing, and only when no error popup is up.
    /// </summary>
    public bool isRequestDataReady()
    {
        return !this.isErrorShown && (this.state == STATE_IDLE || this.state == STATE_BACK || this.state == STATE_SIDE);
    }

	public void addAction(string act_type) {
		this.addAction(act_type, new ActData());
    }
	/// <summary>
	/// When idle, this starts a background send at once; otherwise the action waits and goes out
	/// with whichever batch is sent next.
	/// </summary>
	public void addAction(string act_type, ActData act_data)
	{
		string act_string = this.getActionRequestData(act_type, act_data);
		this.addActionStack(act_string);
	}
	
	/// <summary>
	/// A null act_data is replaced by an empty ActData, as in requestData.
	/// </summary>
	public void requestSideData(string act_type, ActData act_data, RequestCallback callback)
	{
		string data = String.Empty;
		if(act_data == null)	{ data = this.getActionRequestData(act_type, new ActData()); }
		else					{ data = this.getActionRequestData(act_type, act_data); }
		this.requestSideData(data, callback);
	}	
	
	public void requestData(string act_type, ActData act_data, RequestCallback callback)
	{
		string data = String.Empty;
		if(act_data == null)	{ data = this.getActionRequestData(act_type, new ActData()); }
		else					{ data = this.getActionRequestData(act_type, act_data); }
		this.requestData(data, callback);
    }
    /// <summary>
    /// The in-flight side send still completes, but its response goes to blankCallback and is
    /// ignored; throws if an error popup is up or a foreground request is pending.
    /// </summary>
    public void cancelAllSideLoading()
    {
        if (isRequestDataReady())
        {
            this.sideNextData.Clear();
            this.sideNextCallback.Clear();

            if(this.state == STATE_SIDE)
            {
                if(this.currentCallback != null)
                {
                    this.currentCallback = blankCallback;
                }
            }

        }
        else
        {
            throw new Exception ("Invalid State while Cancel Side Loading: " + state);
        }
        
    }
    /// <summary>
    /// IndexOf removes only the first queued entry with this callback; the in-flight request is
    /// muted only while a side send is running.
    /// </summary>
    public void cancelSideLoading(RequestCallback callback)
    {
        int index = this.sideNextCallback.IndexOf(callback);
        if (index >= 0)
        {
            this.sideNextData.RemoveAt(index);
            this.sideNextCallback.RemoveAt(index);
        }

        if ((this.state == STATE_SIDE || this.state == STATE_FRONT_SIDE) && this.currentCallback == callback)
        {
            this.currentCallback = blankCallback;
        }
    }

    void addActionStack (string act_string)
	{
		this.actionStack.Add (act_string);
	
		// DO CONNECTION
		if (this.state == STATE_IDLE) {
			this.isFront = false;
			this.state = STATE_BACK;
			this.startConnection(this.getDefaultData(), null, true);
		}
    }

	/// <summary>
	/// From BACK the running background send keeps going: the state becomes SIDE and the request
	/// waits in the side queue until nextConnection starts it after that send completes.
	/// </summary>
	void requestSideData (string data, RequestCallback callback)
	{
		switch (this.state) {
		case STATE_IDLE:
			this.isFront = false;
			this.state = STATE_SIDE;
			this.startConnection(data, callback, true);
			break;
		case STATE_BACK:
			this.isFront = false;
			this.state = STATE_SIDE;
            this.sideNextData.Add(data);
            this.sideNextCallback.Add(callback);
			break;
        case STATE_SIDE:
			this.isFront = false;
            this.sideNextData.Add(data);
            this.sideNextCallback.Add(callback);
            break;
		default:
			throw new Exception ("ActionRequest: Invalid State | State[" + state + "]");
		}
	}
	/// <summary>
	/// From BACK or SIDE the loader is hidden under the old isFront and shown under the new one to
	/// switch to the front loader; the request is parked in nextData until the running send
	/// completes.
	/// </summary>
	void requestData(string data, RequestCallback callback) {
		switch(this.state) {
		case STATE_IDLE:
			this.isFront = true;
			this.state = STATE_FRONT;
			this.startConnection(data, callback, true);
			break;
		case STATE_BACK:
			this.hideLoading();
			this.isFront = true;
			this.showLoading();
			this.state = STATE_FRONT_BACK;
			this.nextData = data;
			this.nextCallback = callback;
            break;
        case STATE_SIDE:
            this.hideLoading();
            this.isFront = true;
            this.showLoading();
            this.state = STATE_FRONT_SIDE;
            this.nextData = data;
            this.nextCallback = callback;
            break;
        default:
			throw new Exception ("ActionRequest: Invalid State | State[" + state + "]");
		}
	}
	
	/// <summary>
	/// Both routines are created and stored before either starts, so each can find the other in its
	/// field.
	/// </summary>
	void startConnection(string stringData, RequestCallback callback, bool refreshRetry)
	{
		this.connectionRoutine  = this.startConnectionRoutine	(stringData, callback, refreshRetry);
		this.timeoutRoutine     = this.startTimeoutRoutine		();
		
        MainLoader.StartSystemCoroutine(connectionRoutine);
        MainLoader.StartSystemCoroutine(timeoutRoutine);
	}
	
	IEnumerator startConnectionRoutine(string stringData, RequestCallback callback, bool refreshRetry) 
	{ 
		Debug.Log ("Connection Started");

		this.showLoading();
		
		// SET RETRY
		if (refreshRetry) {
			this.numRetry = RETRY_COUNT;
		}

		BatchRequestData batchData 	= new BatchRequestData();
        batchData.user_id				= this.userID;
        batchData.sess_key				= this.sessKey;
		batchData.req_data				= stringData;
		batchData.action				= this.actionStack;

		WWWForm form 					= new WWWForm ();

		string signedData               = DataSignUtils.ToBase64( JsonConvert.SerializeObject(batchData) );
		form.AddField ("batchrequest", signedData );
		// Records how many actions this batch holds so success removes only those, not ones added
		// meanwhile.
		this.currentSend				= this.actionStack.Count;
		this.currentData				= stringData;
		this.currentCallback			= callback;
		
		using(WWW connection = new WWW(ConfigUrl.ActionURL, form)) {
			yield return connection;
			
			// STOP TIMEOUT
			MainLoader.StopSystemCoroutine(timeoutRoutine);
		 	this.connectionRoutine			= null;
			this.timeoutRoutine				= null;

			if(String.IsNullOrEmpty(connection.error)) {
				ActionResponseData data = null;
				try {
					data = JsonConvert.DeserializeObject<ActionResponseData>(connection.text);
				}
				catch(Exception ex) {
					Debug.Log (ex.Message);
					Debug.Log (connection.text);
					this.handleError(ERROR_JSON, "#9001");
					yield break;
				};
				
                // "#2003" is handled apart from other errors, as a session-key error that leads to
                // the relogin popup.
                if (data.error == "#2003")
                { 
                    this.handleError(ERROR_SESSKEY, "#2003"); 
                    yield break;
                }
                else if (data.error != "#0" && !this.handleErrorSpecial(data))
                {
                    this.handleError(ERROR_DATA, data.error);
                    yield break;
                }

                Debug.Log ("Connection Completed");
				this.hideLoading();
				this.actionStack.RemoveRange(0, this.currentSend);
				this.currentSend = 0;

				bool isReset = false;
				// A finished foreground send goes idle before its callback runs, so the callback
				// can start a new request, and nextConnection is skipped.
				if(this.state == STATE_FRONT) {
					isReset = true;
					this.state = STATE_IDLE;
				}
				// An empty ret_type skips the callback.
				if(data.ret_type != String.Empty) {
					this.currentCallback(data.ret_type, data.ret_data);
				}

				if(!isReset) {
					this.nextConnection();
				}
			}
			else {
				this.handleError(ERROR_CONNECTION, connection.error);
			}
		}
	}
	
	/// <summary>
	/// After TIMEOUT_DUR seconds without a response this stops the connection routine and either
	/// resends or reports a timeout.
	/// </summary>
	IEnumerator startTimeoutRoutine() {
		yield return new WaitForSeconds(TIMEOUT_DUR);
		
		Debug.Log ("Connection Timeout");
		MainLoader.StopSystemCoroutine(this.connectionRoutine);
		this.connectionRoutine = null;
		this.timeoutRoutine = null;
		
		if(--this.numRetry > 0) {
			this.hideLoading();
			this.retryConnection();
		}
		else {
			this.handleError(ERROR_TIMEOUT, String.Empty);
		}
    }

    /// <summary>
    /// Polls once per frame while the screen is held, then hands the error back to handleError.
    /// </summary>
    IEnumerator holdErrorRoutine(int errorType, string error)
    {
        do
        {
            yield return null;
        }
        while (this.isScreenHold());

        this.handleError(errorType, error);
        this.holdRoutine = null;
    }

    /// <summary>
    /// For the listed ret_type and error pairs it copies the error into ret_data["error"] and
    /// returns true, so the response takes the success path and the callback sees the error; any
    /// other pair returns false.
    /// </summary>
    bool handleErrorSpecial(ActionResponseData data)
    {
        bool isSpecial = false;
        switch (data.ret_type)
        {
            case "profile.registername":
                if(data.error == "#6001")
                {
                    isSpecial = true;
                }
                break;
            case "profile.loadexistingbindaccountfromoptions":
                if(data.error == "#5001")
                {
                    isSpecial = true;
                }
                break;
            case "quest.claimrewards":
                if(data.error == "#7010")
                {
                    isSpecial = true;
                }
                break;
            case "club.dosigncontractnewclub":
                if (data.error == "#7011")
                {
                    isSpecial = true;
                }
                break;
            case "club.suggestclubformationlineup":
                if(data.error == "#7014")
                {
                    isSpecial = true;
                }
                break;
            case "club.getprematchdata":
                if(data.error == "#7015")
                {
                    isSpecial = true;
                }
                break;
        }

        if (isSpecial)
        {
            data.ret_data["error"] = data.error;
            return true;
        }
        else
        {
            return false;
        }
    }
	
	/// <summary>
	/// Runs from the retry popup button: it clears the error flag, resets retries and forces the
	/// foreground loader; FRONT_SIDE is kept, and every other state becomes FRONT.
	/// </summary>
	void retry() {
		this.isErrorShown                   = false;
        this.isFront                         = true;
		this.numRetry 						= RETRY_COUNT;
		this.state 							= (this.state == STATE_FRONT_SIDE) ? STATE_FRONT_SIDE : STATE_FRONT;
		this.retryConnection();
	}
	
	/// <summary>
	/// Resends currentData without resetting numRetry; in FRONT_BACK it sends the parked foreground
	/// request instead and clears it.
	/// </summary>
	void retryConnection() {
		switch(this.state) {
		case STATE_BACK:
        case STATE_FRONT:
        case STATE_SIDE:
        case STATE_FRONT_SIDE:
            this.startConnection(this.currentData, this.currentCallback, false);
			break;
        case STATE_FRONT_BACK:
			this.state = STATE_FRONT;
			this.startConnection(this.nextData, this.nextCallback, false);
			this.nextData = null;
			this.nextCallback = null;
			break;
		default:
			throw new Exception ("Invalid State: " + this.state);
		}
	}
	
    /// <summary>
    /// The parked foreground request goes first, or in FRONT_SIDE once the side queue is empty;
    /// then background batches while actions remain; then the oldest queued side request; otherwise
    /// the state returns to idle.
    /// </summary>
    void nextConnection()
    {
        if (this.state == STATE_FRONT_BACK || (this.state == STATE_FRONT_SIDE && this.sideNextData.Count == 0))
        {
            this.state = STATE_FRONT;
            this.startConnection(this.nextData, nextCallback, true);
            this.nextData = null;
            this.nextCallback = null;
        }
        else if (this.state == STATE_BACK && this.actionStack.Count > 0)
        {
            this.startConnection(this.getDefaultData(), null, true);
        }
        else if ((this.state == STATE_SIDE || this.state == STATE_FRONT_SIDE) && this.sideNextData.Count > 0)
        {
            string nextData             = this.sideNextData[0];
            RequestCallback nextCallback  = this.sideNextCallback[0];
            this.sideNextData.RemoveAt(0);
            this.sideNextCallback.RemoveAt(0);
            this.startConnection(nextData, nextCallback, true);
        }
		else {
			this.state = STATE_IDLE;
		}
	}
	
	void showLoading() {
		MainLoader.ShowLoading(this.isFront, true);
	}
	void hideLoading() {
		MainLoader.ShowLoading(this.isFront, false);
	}
	string getDefaultData() {
		return DEFAULT_REQ_DATA;
	}
	
	/// <summary>
	/// Each action gets a new id and the current timestamp before it is serialized and passed to
	/// getSignedRequest.
	/// </summary>
	string getActionRequestData(string act_type, ActData act_data) {
		ActionRequestData data 	= new ActionRequestData();
		data.act_id 				= UtilGeneral.GetGUID();
		data.act_type 			= act_type;
		data.act_data				= act_data;
		data.timestamp 			= UtilTime.GetCurrentTimestamp();
		
		string ret 	=  DataSignUtils.getSignedRequest(JsonConvert.SerializeObject(data));
		data = null;
		return ret;
	}
	
	void handleError(int errorType, string error) {
        Debug.LogWarning("handleError, type : " + errorType + " , message : " + error);

        if (this.isScreenHold())
        {
            this.holdRoutine = this.holdErrorRoutine(errorType, error);
            MainLoader.StartSystemCoroutine(this.holdRoutine);
        }
        else
        {
            switch(errorType) {
            case ERROR_TIMEOUT:
            case ERROR_CONNECTION:
                this.hideLoading();
                if (this.state == STATE_FRONT_BACK)
                {
                    // In FRONT_BACK the parked foreground request replaces the current one, so
                    // retry resends that request rather than the background batch.
                    this.currentData = this.nextData;
                    this.currentCallback = this.nextCallback;
                }
                this.isErrorShown = true;
                MainLoader.ShowSystemPopup(Localization.Get("0000 Error - Title"), Localization.Get("0000 Error - Loader Retry"), Localization.Get("0000 Confirmation - Retry"), this.retry);
                break;
            case ERROR_JSON:
            case ERROR_DATA:
            case ERROR_SESSKEY:
            default:
                this.hideLoading();
                this.actionStack.Clear();
                this.isErrorShown = true;
                MainLoader.ShowReloginPopup(Localization.Get("0000 Error - Title"), String.Format(Localization.Get("0000 Error - Info"), error));
                break;
            }

            // FRONT_SIDE is kept after a network error so retry resumes with the side queue
            // intact; every other case falls back to idle.
            if (this.state != STATE_FRONT_SIDE || (errorType != ERROR_TIMEOUT && errorType != ERROR_CONNECTION))
            {
                this.state = STATE_IDLE;
            }
        }
	}
    /// <summary>
    /// Held while one of the two named scenes is loaded; errors raised then wait in
    /// holdErrorRoutine.
    /// </summary>
    bool isScreenHold()
    {
        string activeScene = Application.loadedLevelName;
        return activeScene.Equals("1012 Match Screen") || activeScene.Equals("0105 Scene Transtition");
    }
    void blankCallback(string type, JObject data)
    {
    }
}

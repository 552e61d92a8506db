/*
 * Sends one signed login action to the login URL and passes the server's reply to a callback.
 * requestData wraps the action with a new GUID and timestamp, signs the JSON and keeps type,
 * payload and callback in fields; startConnection then runs a connection coroutine and a
 * TIMEOUT_DUR-second timeout coroutine on MainLoader, and whichever ends first stops the other. A
 * transport error or a timeout shows a retry popup that resends the same stored payload.
 */
using UnityEngine;
using System.Collections;
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class LoginRequest {

	#region Constants
	public const float		TIMEOUT_DUR = 30.0f;
	private const string	ERROR_JSON = "#9001";
	#endregion

	private static LoginRequest Instance;

	public delegate void RequestCallback(string retType, JObject data, string error);

	#region Static Variables
	public class ActData {
		public ActData() {}
	}
	private class LoginRequestData {
		public string			act_id;
		public string			act_type;
		public ActData			act_data;
		public int				timestamp;
	}

	private class LoginResponseData {
		public string			error = String.Empty;
		public string			ret_type = String.Empty;
		public JObject			ret_data;
	}
	#endregion

	#region Variables
	private string						currentType;
	private string						currentData;
	private RequestCallback				currentCallback;

	private IEnumerator					connectionRoutine;
	private IEnumerator					timeoutRoutine;
	#endregion

	/// <summary>
	/// Created on first use; Destroy drops it so the next call makes a fresh one.
	/// </summary>
	public static LoginRequest GetInstance() {
		if(Instance == null) { Instance = new LoginRequest(); }
		return Instance;
	}

	public static void Destroy()				{ Instance = null; }

	public void requestData(string act_type, ActData act_data, RequestCallback callback)
	{
		// A null action becomes an empty ActData, so the envelope always carries an object.
		if(act_data == null) { act_data = new ActData(); }

		LoginRequestData data	= new LoginRequestData();
		data.act_id				= UtilGeneral.GetGUID();
		data.act_type			= act_type;
		data.act_data			= act_data;
		data.timestamp			= UtilTime.GetCurrentTimestamp();

		// Only one request is held: a new call overwrites these fields, which retries reuse.
		this.currentType		= act_type;
		this.currentData		= DataSignUtils.getSignedRequest(JsonConvert.SerializeObject(data));
		this.currentCallback	= callback;
		this.startConnection();
	}

	void startConnection()
	{
		this.connectionRoutine	= this.startConnectionRoutine(this.currentType, this.currentData, this.currentCallback);
		this.timeoutRoutine		= this.startTimeoutRoutine();

		MainLoader.StartSystemCoroutine(connectionRoutine);
		MainLoader.StartSystemCoroutine(timeoutRoutine);
	}

	IEnumerator startConnectionRoutine(string actType, string stringData, RequestCallback callback)
	{
		Debug.Log ("Login Connection Started");
		MainLoader.ShowLoading(true, true);

		WWWForm form = new WWWForm ();
		form.AddField ("loginrequest", stringData);

		using(WWW connection = new WWW(ConfigUrl.LoginURL, form)) {
			yield return connection;

			// STOP TIMEOUT
			MainLoader.StopSystemCoroutine(timeoutRoutine);
			this.connectionRoutine	= null;
			this.timeoutRoutine		= null;

			// A reply that is not valid JSON still reaches the callback, as ERROR_JSON with the
			// requested type and no data.
			if(String.IsNullOrEmpty(connection.error)) {
				LoginResponseData data = null;
				try {
					data = JsonConvert.DeserializeObject<LoginResponseData>(connection.text);
				}
				catch(Exception ex) {
					Debug.Log (ex.Message);
					Debug.Log (connection.text);
					data = new LoginResponseData();
					data.error = ERROR_JSON;
					data.ret_type = actType;
				};

				Debug.Log ("Login Connection Completed");
				MainLoader.ShowLoading(true, false);
				callback(data.ret_type, data.ret_data, data.error);
			}
			else {
				this.handleError(connection.error);
			}
		}
	}

	/// <summary>
	/// If this finishes first it stops the connection and reports an empty error.
	/// </summary>
	IEnumerator startTimeoutRoutine() {
		yield return new WaitForSeconds(TIMEOUT_DUR);

		Debug.Log ("Login Connection Timeout");
		MainLoader.StopSystemCoroutine(this.connectionRoutine);
		this.connectionRoutine = null;
		this.timeoutRoutine = null;
		this.handleError(String.Empty);
	}

	void handleError(string error) {
		Debug.LogWarning("LoginRequest handleError, message : " + error);
		MainLoader.ShowLoading(true, false);
		// Retry reruns startConnection, resending the stored payload with its original act_id and
		// timestamp.
		MainLoader.ShowSystemPopup(Localization.Get("0000 Error - Title"), Localization.Get("0000 Error - Loader Retry"), Localization.Get("0000 Confirmation - Retry"), this.startConnection);
	}
}

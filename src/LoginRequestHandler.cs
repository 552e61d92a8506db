/*
 * Sends the four login variants through LoginRequest and turns a successful reply into client
 * state. Each entry point stores the caller's callback in the static OnComplete, fills a payload
 * with a guid and device data plus a user id or transfer code, and routes the reply to
 * onLoginComplete. That handler branches on the error code: success on new-user and standard
 * logins copies account, time, session and randomizer data via SyncAccountData, while error #5001
 * may generate a new guid. OnComplete is then called whenever one is set.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

/*
 * Login Request Handler
 */

public class LoginRequestHandler {

	/// <summary>
	/// These strings serve both as the request types sent to LoginRequest and as the retType values
	/// onLoginComplete switches on, so the two uses must stay in step.
	/// </summary>
	public const string LOGIN_CREATENEWUSER = "login_createnewuser";
	public const string LOGIN_RESTOREDATAFROMANOTHERPLATFORM = "login_restoredatafromanotherplatform";
	public const string LOGIN_STANDARD = "login_standard";
	public const string LOGIN_CHECKTRANSFERCODEFROMANOTHERPLATFORM = "login_checktransfercodefromanotherplatform";

	private class LoginCreateNewUserData : LoginRequest.ActData {
		public string guid;
		public UserAccount.DeviceData device;
	}

	/// <summary>
	/// Both derived payloads inherit guid and device, adding the transfer code or the stored user
	/// id.
	/// </summary>
	private class LoginRestoreReqData : LoginCreateNewUserData {
		public string code;
	}

	private class LoginStandardReqData : LoginCreateNewUserData {
		public string user_id;
	}

	/// <summary>
	/// Shape of a login reply as read by SyncAccountData; the initializers keep strings empty and
	/// nested objects allocated when the reply omits them.
	/// </summary>
	private class LoginResponseData {
		public class LoginUserAccount {
			public int created;
			public UserAccount.DeviceData device;
			public string user_id = string.Empty;
			public string guid = string.Empty;
			public string intro_phase = string.Empty;
		}
		
		public int randseed;
		public int randcount;
		public int servertime;
		public string sesskey = string.Empty;
		public BaseUser chardata;
		public LoginUserAccount useraccount = new LoginUserAccount();
		public BaseDailyLogin logininfo = new BaseDailyLogin();
	}

	private static LoginRequest.RequestCallback OnComplete = null;
	
	public LoginRequestHandler() {}

	public static void Reset() {
		OnComplete = null;
	}
	
	public static void LoginCreateNewUser(LoginRequest.RequestCallback cback) {
		OnComplete = cback;
		LoginCreateNewUserData loginparam = new LoginCreateNewUserData();
		loginparam.guid = UserAccount.GetInstance().guid;

		// retrieve device data
		loginparam.device = UtilGeneral.HelperGetDeviceData();

		LoginRequest.GetInstance().requestData(LOGIN_CREATENEWUSER, loginparam, onLoginComplete);
	}

	/// <summary>
	/// Same payload as the restore call, differing only in request type; the guid sent is newGuid,
	/// not the stored one.
	/// </summary>
	public static void LoginCheckTransferCodeFromAnotherPlatform(string transferCode, string newGuid, LoginRequest.RequestCallback cback) {
		OnComplete = cback;
		LoginRestoreReqData loginparam = new LoginRestoreReqData();
		loginparam.guid = newGuid;

		// retrieve device data
		loginparam.device = UtilGeneral.HelperGetDeviceData();

		// load old transfer code
		loginparam.code = transferCode;

		LoginRequest.GetInstance().requestData(LOGIN_CHECKTRANSFERCODEFROMANOTHERPLATFORM, loginparam, onLoginComplete);
	}

	public static void LoginRestoreDataFromAnotherPlatform(string transferCode, string newGuid, LoginRequest.RequestCallback cback) {
		OnComplete = cback;
		LoginRestoreReqData loginparam = new LoginRestoreReqData();
		loginparam.guid = newGuid;
		
		// retrieve device data
		loginparam.device = UtilGeneral.HelperGetDeviceData();
		
		// load old transfer code
		loginparam.code = transferCode;

		LoginRequest.GetInstance().requestData(LOGIN_RESTOREDATAFROMANOTHERPLATFORM, loginparam, onLoginComplete);
	}

	public static void LoginStandard(LoginRequest.RequestCallback cback) {
		OnComplete = cback;
		LoginStandardReqData loginparam = new LoginStandardReqData();
		loginparam.guid = UserAccount.GetInstance().guid;

		// retrieve device data
		loginparam.device = UtilGeneral.HelperGetDeviceData();

		// load old user id
		UserAccount db = UserAccount.GetInstance();
		loginparam.user_id = db.userID;
		
		LoginRequest.GetInstance().requestData(LOGIN_STANDARD, loginparam, onLoginComplete);
	}
	
	/// <summary>
	/// With retType login_standard, error #5001 logs a warning and generates a new guid. The same
	/// error on a transfer-code check or a restore leaves the guid alone, and success on those two
	/// types is not synced here.
	/// </summary>
	private static void onLoginComplete(string retType, JObject data, string error) {
		switch (error) {
			case "#0" : // success
				switch (retType) {
					case LOGIN_CREATENEWUSER : 		// new user
					case LOGIN_STANDARD : 			// guest user
						// saveData is true only for a newly created user, so only that path writes
						// the user id and guid to persistence.
						SyncAccountData(data, (retType==LOGIN_CREATENEWUSER));
						break;
				}
				break;
			case "#5001" :
				// failed login for duplicate guid
				Debug.LogWarning("GUID already registered");

				/**
				 * except cases below, re-generate guid
				 */
				switch(retType) {
					case LOGIN_CHECKTRANSFERCODEFROMANOTHERPLATFORM :
					case LOGIN_RESTOREDATAFROMANOTHERPLATFORM :
						// e.g. wrong transfer code
						break;
					default :
						// just generate new guid
						UserAccount.GetInstance().generateNewGuid();
						break;
				}
				break;
			default :
				// something wrong
				Debug.LogWarning("Error : " + retType + " : " + error);
				break;
		}

		if (OnComplete != null)
			OnComplete(retType, data, error);
	}

	/// <summary>
	/// userID is assigned before setUserSession reads it, so the session uses this reply's id.
	/// info.guid is not taken from the reply, so the saved guid is the one already on UserAccount.
	/// </summary>
	private static void SyncAccountData(JObject data, bool saveData) {
		LoginResponseData respondata = data.ToObject<LoginResponseData>();

		UserAccount info = UserAccount.GetInstance();
		info.userID = respondata.useraccount.user_id;
		info.introPhase = respondata.useraccount.intro_phase;
		info.device = respondata.useraccount.device;
		info.loginInfo = respondata.logininfo;

		UtilTime.SetServerTime(respondata.servertime);
		
		// setting session key
		ActionRequest.GetInstance().setUserSession(info.userID, respondata.sesskey);
		
		// setting randomizer data
		UtilRandomizer.GetInstance().initialize(respondata.randseed, respondata.randcount);

		// Save the user id - guid to preference
		if (saveData) {
			UserPersistence.SetUserIDAndGUID(info.userID, info.guid);
		}
	}
}

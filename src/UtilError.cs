/*
 * Logs a match failure as a short category line chosen by the error code, then logs the exception
 * with its stack trace.
 */
using UnityEngine;
using System;

public class UtilError {

	public const int ERROR_MATCH_WWW = 0;
	public const int ERROR_MATCH_DATA = 1;
	public const int ERROR_MATCH_PREPARE = 2;
	public const int ERROR_MATCH_PROCESS = 3;
	public const int ERROR_MATCH_GENERAL = 99;
	
	public static void LogMatch (int errorType, Exception ex) {

		switch (errorType) {

		case ERROR_MATCH_WWW :
			Debug.LogError("Match WWW Error");
			break;

		case ERROR_MATCH_DATA :
			Debug.LogError("Match Data Error");
			break;

		case ERROR_MATCH_PREPARE :
			Debug.LogError("Match Prepare Error");
			break;

		case ERROR_MATCH_PROCESS :
			Debug.LogError("Match Process Error");
			break;

		// General errors add no category line, so only the exception below is logged.
		case ERROR_MATCH_GENERAL :
			//nothing to do
			break;

		// Any code other than the five constants, such as 4, logs the undefined line.
		default :
			Debug.LogError("Undefined Match Error");
			break;
		}

		Debug.LogException(ex);
	}
}

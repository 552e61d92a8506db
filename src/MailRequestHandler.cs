/*
 * Requests the user's mail list, excluding ids the client has recorded as deleted; frontLoading
 * true sends it with requestData, and false with requestSideData.
 */
using System.Collections.Generic;

/*
 * Mail Request Handler
 */

public class MailRequestHandler {

	private class GetMailRequestData : ActionRequest.ActData {
		public List<string> arrExclude;
	}

	public MailRequestHandler() {}

	public static void GetUserMails(ActionRequest.RequestCallback callback, bool frontLoading) {
		GetMailRequestData reqdata = new GetMailRequestData();
		reqdata.arrExclude = UserPersistence.GetInstance().mail.getDeletedMailIds();
		if (frontLoading)
			ActionRequest.GetInstance().requestData("mail.getusermails", reqdata, callback);
		else
			ActionRequest.GetInstance().requestSideData("mail.getusermails", reqdata, callback);
	}
}

using UnityEngine;
using Newtonsoft.Json.Linq;

public class GeneralPopupSideProgress : GeneralPopupProgression {

	private bool requestComplete = false;
	private string reqType;
	private	JObject reqResult;
	private ActionRequest.RequestCallback onSideFinish;

	//called before actual server request and arguments are displayed on initial popup
	public void showSidePopup(ActionRequest.RequestCallback callback){
		onFinish = checkCompletionStatus;
		onSideFinish = callback;
		
		// Reset progress bar
		barSprite.fillAmount = 0;
		timeUpdate = 0;
		isFinished = false;
		requestComplete = false;
	}

	//called as a callback given to website requester
	public void onComplete(string type, JObject result){
		reqType = type;
		reqResult = result;

		requestComplete = true;
		checkCompletionStatus();
	}

	private void checkCompletionStatus(){
		//if request complete AND progress bar is full, confirm the event
		if(requestComplete && isFinished) onSideFinish(reqType, reqResult);
	}
}

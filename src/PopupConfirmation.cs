/*
 * Binds a two-button confirm dialog to handlers supplied through setCallback: cancel runs only the
 * finish handler, while accept runs the accept handler and then the finish handler.
 */
using UnityEngine;

public class PopupConfirmation : MonoBehaviour {
	public UIButton cancelButton;
	public UIButton acceptButton;

	public delegate void AcceptCallback();

	public delegate void FinishCallback();

	private AcceptCallback onAccept;
	private FinishCallback onFinish;

	public virtual void Start(){
		EventDelegate.Set(cancelButton.onClick,new EventDelegate.Callback(onCancelCallback));
		EventDelegate.Set(acceptButton.onClick,new EventDelegate.Callback(onAcceptCallback));
	}

	void onCancelCallback(){
		if(onFinish != null){
			onFinish();
		}
	}

	void onAcceptCallback(){
		if(onAccept != null){
			onAccept();
		}

		if(onFinish != null){
			onFinish();
		}
	}

	/// <summary>
	/// Either argument may be null, and the matching step is then skipped on click.
	/// </summary>
	public void setCallback(AcceptCallback accept, FinishCallback finish){
		onAccept = accept;
		onFinish = finish;
	}
}

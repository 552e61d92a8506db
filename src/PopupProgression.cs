/*
 * Holds one finish callback and runs it when finish is called; with none set, finish does nothing.
 */
using UnityEngine;

public class PopupProgression : MonoBehaviour {
    public  delegate void OnFinish();

    private OnFinish onFinish;

	public void setCallback(OnFinish callback){
		onFinish = callback;
	}

	public void finish(){
		if(onFinish != null){
			onFinish();
		}
	}
}

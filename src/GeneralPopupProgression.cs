using UnityEngine;

// A progress popup whose bar fills over `duration` seconds; when full it is finished and onFinish runs once.
public class GeneralPopupProgression : MonoBehaviour {

	public UISprite barSprite;
	public float duration = 1f;

	protected EventDelegate.Callback onFinish;
	protected float timeUpdate;
	protected bool isFinished;

	protected virtual void Update() {
		if (isFinished) {
			return;
		}

		timeUpdate += Time.deltaTime;
		barSprite.fillAmount = Mathf.Min(1f, timeUpdate / duration);

		if (timeUpdate >= duration) {
			isFinished = true;
			if (onFinish != null) {
				onFinish();
			}
		}
	}
}

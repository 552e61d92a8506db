/*
 * Keeps one persistent object that runs coroutines for other code, shows loading overlays and a
 * system popup, and sends the player back to the splash scene when the day changes. Static entry
 * points forward to the single Instance, so they need some MainLoader to have run Awake first.
 * Each new instance shuts down and replaces the previous one.
 */
using UnityEngine;
using System.Collections;

public class MainLoader : MonoBehaviour
{
	/// <summary>
	/// Set in Awake. Every static method dereferences it.
	/// </summary>
	private static MainLoader Instance;

	public GameObject backLoading;
	public GameObject frontLoading;

	public GameObject systemPopup;
	public UIPlayTween tweenOpen;
	public UIPlayTween tweenClose;
	public UILabel titleLabel;
	public UILabel infoLabel;
	public UILabel buttonLabel;


	public static void StartSystemCoroutine(IEnumerator routine) {
		Instance.StartCoroutine(routine);
	}

	public static void StopSystemCoroutine(IEnumerator routine) {
		Instance.StopCoroutine(routine);
	}

	public static void ShowReloginPopup(string title, string description) {
		ShowSystemPopup(title, description, Localization.Get("0000 Confirmation - Relogin"), Relogin);
	}

	public static void ShowSystemPopup(string title, string description, string button, EventDelegate.Callback action) {
		Instance.showSystemPopup(title, description, button, action, false);
	}

	public static void ShowSystemPopupBlocking(string title, string description, string button, EventDelegate.Callback action) {
		Instance.showSystemPopup(title, description, button, action, true);
	}

	public static void ShowLoading(bool isFront, bool show = true) {
		Instance.applyLoading(isFront, show);
	}

	/// <summary>
	/// Stops every coroutine started through this object, then reloads the splash scene by name
	/// with FlagRelogin set.
	/// </summary>
	static void Relogin() {
		Instance.StopAllCoroutines();
		SplashScreen.FlagRelogin = true;
		Application.LoadLevel("0101 Splash Screen");
	}

	/// <summary>
	/// A newer loader wins: the old one has its requests torn down and coroutines stopped, and its
	/// GameObject is destroyed, before this one takes over and survives scene loads.
	/// </summary>
	void Awake() {
		if (Instance != null) {
			ActionRequest.Destroy();
			LoginRequest.Destroy();

			Instance.StopAllCoroutines();
			Destroy(Instance.gameObject);
		}

		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Update() {
		// Checked every frame, so the relogin popup is shown whenever UtilTime.IsDiffDay reports a
		// new day.
		if (UtilTime.IsDiffDay()) {
			StopAllCoroutines();
			ShowReloginPopup(Localization.Get("0000 Relogin - Title"), Localization.Get("0000 Relogin - Info"));
		}

		// Holding Z, X and C together adds DebugMode on first use, then opens its menu.
		if (Input.GetKey(KeyCode.Z) && Input.GetKey(KeyCode.X) && Input.GetKey(KeyCode.C)) {
			DebugMode component = GetComponent<DebugMode>();
			if (component == null) { component = gameObject.AddComponent<DebugMode>(); }
			component.showDebugMenu();
		}
	}

	public void showSystemPopup(string title, string description, string button, EventDelegate.Callback action, bool blocking) {
		titleLabel.text = title;
		infoLabel.text = description;
		buttonLabel.text = button;

		UIButton btn = tweenClose.GetComponent<UIButton>();
		// Clears the handlers from any earlier popup so one popup's action can't fire for the
		// next.
		EventDelegate.Set(btn.onClick, null);
		EventDelegate.Set(tweenClose.onFinished, null);

		// Blocking: the button only runs action, and the close tween is set to OnActivate, so the
		// popup stays open. Non-blocking: a click plays the close tween, and when it finishes it
		// runs action and then hides the popup.
		if (blocking) {
			tweenClose.trigger = AnimationOrTween.Trigger.OnActivate;
			EventDelegate.Set(btn.onClick, action);
		}
		else {
			tweenClose.trigger = AnimationOrTween.Trigger.OnClick;
			EventDelegate.Set(tweenClose.onFinished, action);
			EventDelegate.Add(tweenClose.onFinished, hideSystemPopup);
		}

		systemPopup.SetActive(true);
		tweenOpen.Play(true);
	}

	public void hideSystemPopup() {
		systemPopup.SetActive(false);
	}

	public void applyLoading(bool isFront, bool show) {
		if (isFront) {
			frontLoading.SetActive(show);
		} else {
			backLoading.SetActive(show);
		}
	}
}

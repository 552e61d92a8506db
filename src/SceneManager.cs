/*
 * Moves between Unity scenes through an animated transition screen and keeps a stack of earlier
 * scene names for going back. gotoScene locks further transitions and plays the start clip, whose
 * finish callback loads the transition scene. gotoActualScene then loads the stored target scene
 * asynchronously and plays the end clip, whose callback hides the overlay and unlocks transitions.
 * The history, the target name and the lock are instance state shared by a single lazily created
 * instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneManager {
	/// <summary>
	/// Only the START and END clips also play a sound in playTransitionAnim; STILL is silent.
	/// </summary>
	private const string ANIM_START = "transition_animation_start";
	private const string ANIM_STILL = "transition_animation_still";
	private const string ANIM_END = "transition_animation_end";

	private static SceneManager Instance = null;
	
	public GeneralTransition transition;

	/// <summary>
	/// Back history with the most recent scene last; gotoPreviousScene pops from the end.
	/// </summary>
	List<string> sceneList = new List<string>();

	string actualScene;
	/// <summary>
	/// False from the start of gotoScene until the end clip finishes in actualSceneLoaded, so
	/// overlapping transitions are ignored.
	/// </summary>
	bool isTransitionAllowed = true;

	public SceneManager() {
		transition = GeneralTransition.GetInstance();
	}

	public static SceneManager GetInstance() {
		if (Instance == null) {
			Instance = new SceneManager();
		}
		return Instance;
	}

	public static void Destroy() {
		Instance = null;
	}

	public void clearScene() {
		sceneList.Clear();
	}

	public void resetToSceneHome() {
		this.clearScene();
		this.pushScene("0201 Home Screen");
	}

	/// <summary>
	/// Returns true while a transition runs so the back request counts as handled, and false only
	/// when the history is empty. Example: history [A, B] with C loaded pops B, leaving [A], and
	/// goes to B without pushing C. The entry is removed before gotoScene runs its own checks.
	/// </summary>
	public bool gotoPreviousScene() {
		if (!this.isTransitionAllowed) {
			return true;
		}

		// Get last scene
		int listCount = sceneList.Count;
		if (listCount <= 0) {
			return false;
		}

		// Go to scene
		string topScene = sceneList[listCount-1];

		// Remove top scene
		sceneList.RemoveAt(listCount-1);
		
		// Goto top scene
		this.gotoScene(topScene, false);
		return true;
	}

	/// <summary>
	/// The scene is loaded only after actualScene has been set by gotoScene; an unset name reaches
	/// LoadLevelAsync as is.
	/// </summary>
	public IEnumerator gotoActualScene() {
		this.playTransitionAnim(ANIM_STILL, null);

		// Load scene asynchronously
		AsyncOperation asyncOp = Application.LoadLevelAsync(this.actualScene);
		yield return asyncOp;

		// Wait for 3 frames to make sure everything in scene is loaded
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		// Play end transition animation
		this.playTransitionAnim(ANIM_END, new EventDelegate(this.actualSceneLoaded));
	}

	public void gotoScene(string sceneName) {
		this.gotoScene(sceneName, true);
	}

	public void gotoScene(string sceneName, bool addSceneToList) {
		// Duplicate scene transisition is not allowed, disallow
		// a transisition to the same scene that currently loaded
		if (Application.loadedLevelName == sceneName || !this.isTransitionAllowed) {
			return;
		}
		// Lock is taken only after both early-exit checks, so a rejected call leaves the state
		// unchanged.
		this.isTransitionAllowed = false;

		// Play start transition animation
		this.playTransitionAnim(ANIM_START, new EventDelegate(this.loadTransitionScene));

		// Add the current scene to stack
		if (addSceneToList) {
			// Push happens before the home check, so going home also drops the scene just pushed
			// and leaves an empty history.
			this.pushScene(Application.loadedLevelName);
		}

		// If we go to home scene, kill the scene history
		if (sceneName == "0201 Home Screen") {
			this.clearScene();
		}

		// Set actual secene
		this.actualScene = sceneName;

		// Cancel all side loading
		if (!sceneName.Equals ("0103 Loading Screen")) {
			// Loading-screen transitions keep side loading running; every other target cancels it.
			ActionRequest.GetInstance ().cancelAllSideLoading ();
		}

		this.handleAccessedFeature (sceneName);
	}

	private void playTransitionAnim(string clipName, EventDelegate onFinished) {
		if (this.transition == null) {
			return;
		}

		this.transition.gameObject.SetActive(true);
		this.transition.control.clipName = clipName;
		// Clearing first ensures a callback from an earlier call cannot fire at the end of this
		// clip.
		this.transition.control.onFinished.Clear();
		if (onFinished != null) {
			this.transition.control.onFinished.Add(onFinished);
		}
		this.transition.control.Play(true, false);
		switch (clipName) {
			case ANIM_START:
				transition.playSoundStart();
				break;
			case ANIM_END:
				transition.playSoundEnd();
				break;
		}
	}

	private void pushScene(string name) {
		this.sceneList.Add(name);
	}

	private void loadTransitionScene() {
		Application.LoadLevel("0105 Scene Transtition");
	}

	/// <summary>
	/// Ends the transition begun by gotoScene.
	/// </summary>
	private void actualSceneLoaded() {
		this.transition.gameObject.SetActive(false);
		this.isTransitionAllowed = true;
	}

	/// <summary>
	/// Only the listed feature screens are recorded; any other name, home included, is ignored.
	/// </summary>
	private void handleAccessedFeature(string sceneName) {
		switch (sceneName) {
			case "1101 Club Screen":
			case "1401 Contract Screen":
			case "1201 Competition Screen":
			case "0501 Quest Screen":
			case "0301 Training Screen":
			case "0401 Challenge Screen":
			case "1501 Sidejob Screen":
			case "2301 Gift Box Screen":
			case "0601 Lottery Screen":
			case "1301 Shop Equipment Screen":
			case "1901 Premiums":
				UserPersistence.GetInstance().feature.setAccessedFeature(sceneName);
				break;
			default:
				break;

		}
	}
}

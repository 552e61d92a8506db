/*
 * Runs one of two intro cutscenes, chosen by the static CutsceneID. The coach-talk cutscene first
 * shows a "moment" animation once the scene transition has ended, then plays the cutscene. The
 * departure cutscene plays at once. When the cutscene finishes, the coach talk leads into the
 * intro match, and the departure updates the intro phase, reloads the user data and then opens the
 * home screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class IntroCutsceneControl : MonoBehaviour
{
	public const string CUTSCENE_COACH_TALK = "SCNIN001";
	public const string CUTSCENE_DEPART_BRAZIL = "SCNIN002";
	//--------------------------------------------------------
	public static string CutsceneID;
	//--------------------------------------------------------
	public QuestPopupCutscene popupCutscene;
	//---OPTIONAL---------------------
	public GameObject popupMoment;
	public UIPlayAnimation animMoment;
	//---INTERNAL---------------------
	private string nextScene;
	private bool isFinished;

	private GameObject transition;

	/// <summary>
	/// Resets the intro to its first cutscene, coach talk.
	/// </summary>
	public static void Reset()
	{
		IntroCutsceneControl.CutsceneID = CUTSCENE_COACH_TALK;
	}

	void Start()
	{
		isFinished = false;
		popupCutscene.gameObject.SetActive(true);
		popupCutscene.onFinished = onCutsceneFinished;

		// Only coach talk previews its start background and waits for the moment animation;
		// onMomentFinished or skipMoment then starts the cutscene.
		if (IntroCutsceneControl.CutsceneID == IntroCutsceneControl.CUTSCENE_COACH_TALK)
		{
			UtilAnalytics.TrackFunnelActionIntro("INTRO_SCENE_COACH_TALK");

			popupMoment.SetActive(true);

			string startBg = SystemCutsceneData.GetInstance().getSystemCutsceneById(IntroCutsceneControl.CutsceneID).startBg;
			popupCutscene.previewBackground(startBg);
			
			this.transition = UnityEngine.Object.FindObjectOfType<GeneralTransition>().gameObject;

			StartCoroutine(delayPlay());
		}
		else
		{
			UtilAnalytics.TrackFunnelActionIntro("INTRO_SCENE_DEPART_BRAZIL");

			popupMoment.SetActive(false);
			popupCutscene.playCutscene(SystemCutsceneData.GetInstance().getSystemCutsceneById(IntroCutsceneControl.CutsceneID));
		}
	}

	public void onMomentFinished()
	{
		popupMoment.SetActive(false);
		popupCutscene.playCutscene(SystemCutsceneData.GetInstance().getSystemCutsceneById(IntroCutsceneControl.CutsceneID));
	}

	public void skipMoment()
	{
		animMoment.GetComponent<Animation>().Stop();
		onMomentFinished();
	}

	public void onCutsceneFinished()
	{
		// Guards against a second finish callback, so the scene change happens only once; for an
		// unknown ID the flag stays set and no scene is loaded.
		if (isFinished) return;
		isFinished = true;

		switch (IntroCutsceneControl.CutsceneID)
		{
		case IntroCutsceneControl.CUTSCENE_COACH_TALK:
			MatchControlSwitcher.IsIntroMatch = true;
			nextScene = "1012 Match Screen";
			endScene();
			break;
		case IntroCutsceneControl.CUTSCENE_DEPART_BRAZIL:
			nextScene = "0201 Home Screen";
			// The home screen opens only after GetUserSelfAllData calls back into
			// onLoadDataUserComplete.
			UserAccount.GetInstance().updateIntroPhase("home");
			ProfileRequestHandler.GetUserSelfAllData(onLoadDataUserComplete);
			break;
		default:
			Debug.LogError("Unknown Intro Cutscene ID : " + IntroCutsceneControl.CutsceneID);
			break;
		}
	}

	//------------------------------------------------------------
	private IEnumerator delayPlay()
	{
		// Waits for the transition object to go inactive before the moment animation starts.
		while (transition.activeSelf)
		{
			yield return null;
		}

		animMoment.Play(true);
	}

	private void onLoadDataUserComplete(string type, JObject retData)
	{
		this.endScene();
	}

	private void endScene()
	{
		Debug.Log("Scene Finished");
		SceneManager.GetInstance().gotoScene(nextScene, false);
	}
}

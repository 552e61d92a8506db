/*
 * Plays the intro comic as a series of USSequencer sequences in list order. Each call to OnSignal
 * pauses the current sequence until a tap or the next button resumes it. When the last sequence
 * finishes, or the comic is skipped, the background music restarts and the scene moves on to the
 * next intro scene.
 */
using UnityEngine;
using WellFired;

public class IntroComicSignal : MonoBehaviour
{
	public GameObject nextButton;
	public AudioSource[] audioSources;
	public USSequencer[] sequenceList;
	//<<reference
	private USSequencer currSequence;
	/// <summary>
	/// Starts at -1, so the first playNextSequence call selects index 0.
	/// </summary>
	private int currSeqIdx;
	//<<internal
	private bool isPaused;
	private bool isSkipped;
	private bool hasBGMControl;

	void Start()
	{
		UtilAnalytics.TrackFunnelActionIntro("INTRO_COMIC");

		this.currSeqIdx = -1;
		if (this.sequenceList.Length == 0)
		{
			Debug.LogError("No Sequence Has Been Set");
			return;
		}

		// The music is stopped here only when a BGMControl exists, and endScene restarts it under
		// the same condition.
		this.hasBGMControl = (BGMControl.GetInstance() != null);
		if (this.hasBGMControl)
		{
			BGMControl.GetInstance().stopBgm();
		}
		this.playNextSequence();
		UtilAnalytics.StartReadCutscene("INTRO_COMIC");
	}

	void Update()
	{
		if (isPaused)
		{
			// While the comic is paused, holding the mouse button or touching the screen resumes
			// it.
			if (Input.GetMouseButton(0))
			{
				this.resumeSequence();
			}
		}
	}

	public void skipToEnd()
	{
		this.isSkipped = true;
		this.endScene();
	}

	public void endScene()
	{
		Debug.Log("================ END SCENE =================");

		UtilAnalytics.EndReadCutscene(this.isSkipped);
		if (this.hasBGMControl)
		{
			BGMControl.GetInstance().startBgm();
		}

		string nextScene = UtilTutorial.GetNextIntroScene();
		SceneManager.GetInstance().gotoScene(nextScene, false);
	}

	/// <summary>
	/// Pauses the sequence and shows the next button. Audio sources that were playing just before
	/// the pause are started again, so their sound continues through the pause.
	/// </summary>
	private void OnSignal()
	{
		Debug.Log("OnSignal");
		this.isPaused = true;
		this.nextButton.SetActive(true);
		
		int imax = this.audioSources.Length;
		bool[] flagAudio = new bool[imax];
		for(int i=0; i < this.audioSources.Length; i++)
		{
			flagAudio[i] = this.audioSources[i].isPlaying;
		}
		//------------------------------
		this.currSequence.Pause();
		for(int i=0; i < flagAudio.Length; i++)
		{
			if(flagAudio[i])
			{
				this.audioSources[i].Play();
			}
		}
	}

	private void playNextSequence()
	{
		this.currSeqIdx++;
		this.currSequence = this.sequenceList[this.currSeqIdx];
		this.isPaused = false;
		this.nextButton.SetActive(false);
		//------------------------------		
		this.currSequence.SetPlaybackTime(0.0f);
		this.currSequence.PlaybackFinished = this.onSequenceFinished;
		this.currSequence.Play();
	}

	public void resumeSequence()
	{
		this.isPaused = false;
		this.nextButton.SetActive(false);
		//------------------------------
		this.currSequence.Play();
	}

	void onSequenceFinished(USSequencer sequence)
	{
		Debug.Log("onSequenceFinished");
		
		// After the last sequence the scene ends; otherwise the next sequence starts after 0.1
		// seconds, invoked by method name.
		if (this.currSeqIdx == (this.sequenceList.Length - 1))
		{
			this.endScene();
		}
		else
		{
			this.Invoke("playNextSequence", 0.1f);
		}
	}
}

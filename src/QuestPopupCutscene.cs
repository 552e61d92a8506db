/*
 * Plays a scripted cutscene from a BaseSystemCutscene event list: each event sets up characters,
 * text, an inset image, backgrounds or audio, then either starts the next event at once or waits
 * for something to finish. Waiting happens through an animation's onFinished list (eventDelegate),
 * through the player calling skipText after text is shown, or through the timeDelay countdown in
 * FixedUpdate. The text reveal is also driven from FixedUpdate, one character per whole unit of
 * accumulated speed. When the list runs out, or skipAnimation is called, endEvent reports
 * analytics, stops the cutscene BGM and invokes onFinished.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestPopupCutscene : MonoBehaviour {

	public UIPanel cutscenePanel;

	public UIPlayAnimation[] animChar;
	public UtilUITextureSwitcher[] bodyChar;
	public UtilUITextureSwitcher[] faceChar;
	public UIPlayAnimation animText;
	public UILabel textTitle;
	public UILabel textContent;
	public UIPlayTween textNextButton;
	public UIPlayAnimation animInset;
	public UtilUITextureSwitcher insetTxr;
	
	public UIPlayAnimation[] animBg;
	public UtilUITextureSwitcher[] bgTxr;

	public UILabel dummyContent;

	/// <summary>
	/// Invoked from endEvent, both when the events run out and when skipAnimation ends the cutscene
	/// early.
	/// </summary>
	public EventDelegate.Callback onFinished;

	BaseSystemCutscene cutsceneData;
	/// <summary>
	/// Index of the next event to run; playEvent post-increments it, so it is one past currentEvent
	/// while that event plays.
	/// </summary>
	int cutsceneProgress;

	/// <summary>
	/// eventDelegate wraps playEvent and is attached to an animation's onFinished when an event
	/// waits for it; bgDelegate wraps endBgChange for background fades.
	/// </summary>
	EventDelegate eventDelegate, bgDelegate;

	BaseSystemCutscene.BaseEvent currentEvent;
	/// <summary>
	/// Characters still to be typed; null means no reveal is running, which is how skipText decides
	/// between completing the text and moving on.
	/// </summary>
	List<char> queuedText;
	/// <summary>
	/// textCounter accumulates textSpeed each fixed step, and each whole unit buys one character,
	/// so a speed of 0.5 types one character every two steps.
	/// </summary>
	double textSpeed, textCounter, textDotDelay;
	double dotTimeDelay;
	float timeDelay;
	/// <summary>
	/// Index (0 or 1) of the background layer currently in front; the other layer receives the next
	/// background.
	/// </summary>
	int frontBg;

	/// <summary>
	/// playEvent does nothing while isPlaying is false, so animation callbacks that fire after
	/// stopAnimation cannot restart the event chain.
	/// </summary>
	bool isPlaying, isSkipped;
	AudioSource textAudio;

	void Awake () {
		textAudio = GetComponent<AudioSource>();
		textAudio.loop = true;
		// The SFX volume is read once here, so a settings change takes effect only when the
		// component wakes again.
		textAudio.volume = UserPersistence.GetInstance().soundSetting.getSfxVolume();
		textAudio.Stop();
	}

	void FixedUpdate () {
		if (queuedText != null) {
			if (queuedText.Count > 0) {
				textCounter += textSpeed;
				// Several characters can be emitted in one step when textSpeed is above 1; the
				// counter keeps any leftover fraction for the next step.
				while (textCounter >= 1 && queuedText.Count > 0) {
					// After a '.', dotTimeDelay units of counter are spent before the next
					// character. With speed 1 and a delay of 3, three steps pass with no
					// character, then typing resumes.
					if (dotTimeDelay > 0) {
						if (textCounter > dotTimeDelay) {
							textCounter -= dotTimeDelay;
							dotTimeDelay = 0;
						} else {
							dotTimeDelay -= textCounter;
							textCounter = 0;
						}
					}
					
					if (textCounter >= 1) {
						char newChar = queuedText[0];
						if (newChar == '.') {
							dotTimeDelay = textDotDelay;
							// The typing sound stops on a period and restarts with the next
							// non-period character.
							if (textAudio.isPlaying) {
								textAudio.Stop();
							}
						} else if (!textAudio.isPlaying) {
							textAudio.Play();
						}

						textContent.text += newChar;
						queuedText.RemoveAt(0);
						textCounter --;
					}
				}

				// Once the last character is typed, the next button appears and the event waits
				// for skipText.
				if (queuedText.Count == 0) {
					queuedText = null;
					textNextButton.gameObject.SetActive(true);
					textNextButton.Play(true);
					textAudio.Stop();
				}
			} else {
				// An empty queue, as getQueuedText returns for empty text, goes straight to
				// showing the next button.
				queuedText = null;
				textNextButton.gameObject.SetActive(true);
				textNextButton.Play(true);
				textAudio.Stop();
			}
		}

		// Counts down the delay set by playTimeDelay; the remainder smaller than one step is
		// dropped, and then the next event runs.
		if (timeDelay > 0) {
			if (timeDelay <= Time.deltaTime) {
				timeDelay = 0;
				playEvent();
			}
			else timeDelay -= Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Clears all pending text, delay and audio and halts every animation; with isPlaying false,
	/// any onFinished callback still queued is ignored.
	/// </summary>
	public void stopAnimation () {
		isPlaying = false;
		currentEvent = null;
		queuedText = null;
		timeDelay = 0;
		textAudio.Stop();

		animBg[0].animation.Stop();
		animBg[1].animation.Stop();
		animChar[0].animation.Stop();
		animChar[1].animation.Stop();
		animInset.animation.Stop();
		animText.animation.Stop();
	}

	public void playCutscene (BaseSystemCutscene cutscene) {
		cutsceneData = cutscene;
		initStartCutscene();
		UtilAnalytics.StartReadCutscene(cutscene.cutsceneId);
	}

	/// <summary>
	/// Shows a background on the front layer without starting any events, using the same layer
	/// reset as initStartCutscene.
	/// </summary>
	public void previewBackground (string bgName) {
		animBg[frontBg].gameObject.SetActive(true);
		animBg[1 - frontBg].gameObject.SetActive(false);
		bgTxr[0].GetComponent<AnimatedAlpha>().alpha = 1.0f;
		bgTxr[1].GetComponent<AnimatedAlpha>().alpha = 1.0f;
		bgTxr[frontBg].loadTexture(bgName);
	}

	void initStartCutscene () {
		// Stopping first discards state from any earlier cutscene before isPlaying is turned back
		// on.
		stopAnimation();
		Debug.Log("Start Cutscene : " + cutsceneData.title);

		isPlaying = true;
		isSkipped = false;
		frontBg = 0;
		timeDelay = 0;
		cutsceneProgress = 0;
		eventDelegate = new EventDelegate(playEvent);
		bgDelegate = new EventDelegate(endBgChange);

		// Reset event animation
		animChar[0].transform.position = new Vector3(-5000, 0, 0);
		animChar[1].transform.position = new Vector3(-5000, 0, 0);
		bodyChar[0].GetComponent<AnimatedColor>().color = Color.white;
		bodyChar[1].GetComponent<AnimatedColor>().color = Color.white;
		faceChar[0].GetComponent<AnimatedColor>().color = Color.white;
		faceChar[1].GetComponent<AnimatedColor>().color = Color.white;

		animText.transform.localPosition = Vector3.zero;
		textTitle.text = string.Empty;
		textTitle.gameObject.SetActive(false);
		textContent.text = string.Empty;
		textNextButton.gameObject.SetActive(false);
		animInset.transform.position = new Vector3(-5000, 0, 0);

		animBg[frontBg].gameObject.SetActive(true);
		animBg[1 - frontBg].gameObject.SetActive(false);
		bgTxr[0].GetComponent<AnimatedAlpha>().alpha = 1.0f;
		bgTxr[1].GetComponent<AnimatedAlpha>().alpha = 1.0f;
		bgTxr[frontBg].loadTexture(cutsceneData.startBg);

		if (!string.IsNullOrEmpty(cutsceneData.startBgm)) {
			BGMControl.GetInstance().startCutsceneBGM(Resources.Load<AudioClip>("08 Audio/" + cutsceneData.startBgm));
		}

		playEvent();
	}

	/// <summary>
	/// Only acts during a text-show event: the first call finishes the reveal instantly, and a call
	/// after the reveal hides the button and advances.
	/// </summary>
	public void skipText () {
		// Text show event
		if (currentEvent != null && currentEvent.eventType == 2) {
			if (queuedText != null) {
				for (int i = 0; i < queuedText.Count; i++) {
					textContent.text += queuedText[i];
				}
				queuedText = null;
				textNextButton.gameObject.SetActive(true);
				textNextButton.Play(true);
				textAudio.Stop();
			} else {
				textNextButton.gameObject.SetActive(false);
				playEvent();
			}
		}
	}

	/// <summary>
	/// Runs the next event; events that do not wait call back into playEvent, so a chain of
	/// immediate events runs recursively within one call.
	/// </summary>
	void playEvent () {
		if (isPlaying) {
			if (cutsceneProgress < cutsceneData.eventList.Count) {
				currentEvent = cutsceneData.eventList[cutsceneProgress ++];
				Debug.Log("Play Event : " + currentEvent.eventType);

				switch (currentEvent.eventType) {
				// Anim
				case 0:
					playCharAnim((BaseSystemCutscene.EventCharAnim) currentEvent);
					break;
				// Switch
				case 1:
					playCharSwitch((BaseSystemCutscene.EventCharSwitch) currentEvent);
					break;
				// Text
				case 2:
					playTextShow((BaseSystemCutscene.EventTextShow) currentEvent);
					break;
				case 3:
					playTextAnim((BaseSystemCutscene.EventTextAnim) currentEvent);
					break;
				case 4:
					playTextClear((BaseSystemCutscene.EventTextClear) currentEvent);
					break;
				// Misc
				case 5:
					playInsetAnim((BaseSystemCutscene.EventInsetAnim) currentEvent);
					break;
				case 6:
					playBgChange((BaseSystemCutscene.EventBgChange) currentEvent);
					break;
				case 7:
					playTimeDelay((BaseSystemCutscene.EventTimeDelay) currentEvent);
					break;
				case 8:
					playBGMSwitch((BaseSystemCutscene.EventSound) currentEvent);
					break;
				case 9:
					playSFX((BaseSystemCutscene.EventSound) currentEvent);
					break;
				// Unknown event types are skipped by moving straight on to the following event.
				default:
					Debug.Log("[SKIP] Cutscene Event : Unknown Event Type [" + currentEvent.eventType + "]");
					playEvent();
					break;
				}
			} else {
				endEvent();
			}
		}
	}

	void playCharAnim (BaseSystemCutscene.EventCharAnim evt) {
		int charNumber = evt.charNumber;

		if (!string.IsNullOrEmpty(evt.charName)) {
			bodyChar[charNumber].loadTexture(evt.charName);
			// Mirroring negates the x position and flips the x scale, so the same data places the
			// sprite on the opposite side.
			if (evt.mirror) {
				bodyChar[charNumber].transform.localPosition = new Vector3(-evt.charPos[0], evt.charPos[1], 0);
				bodyChar[charNumber].transform.localScale = new Vector3(-1, 1, 1);
			}
			else {
				bodyChar[charNumber].transform.localPosition = new Vector3(evt.charPos[0], evt.charPos[1], 0);
				bodyChar[charNumber].transform.localScale = Vector3.one;
			}
			UITexture bodySprite = bodyChar[charNumber].GetComponent<UITexture>();
			bodySprite.width = evt.charSize[0];
			bodySprite.height = evt.charSize[1];
		}

		if (!string.IsNullOrEmpty(evt.charFace)) {
			faceChar[charNumber].loadTexture(evt.charFace);
			if (evt.mirror) {
				faceChar[charNumber].transform.localPosition = new Vector3(-evt.facePos[0], evt.facePos[1], 0);
				faceChar[charNumber].transform.localScale = new Vector3(-1, 1, 1);
			}
			else {
				faceChar[charNumber].transform.localPosition = new Vector3(evt.facePos[0], evt.facePos[1], 0);
				faceChar[charNumber].transform.localScale = Vector3.one;
			}
			UITexture faceSprite = faceChar[charNumber].GetComponent<UITexture>();
			faceSprite.width = evt.faceSize[0];
			faceSprite.height = evt.faceSize[1];
		}

		animChar[charNumber].GetComponent<AnimatedAlpha>().alpha = 1.0f;
		cutscenePanel.Refresh();

		animChar[charNumber].animation[evt.animName].speed = (float) evt.animSpeed;
		animChar[charNumber].clipName = evt.animName;
		// Clearing first removes a delegate left by an earlier event, so only this event decides
		// whether the animation's end advances the cutscene.
		animChar[charNumber].onFinished.Clear();
		if (evt.animWait) animChar[charNumber].onFinished.Add(eventDelegate);
		else playEvent();
		animChar[charNumber].Play(true, false);
	}
	/// <summary>
	/// Sets up the same body and face textures and positions as playCharAnim but plays no animation
	/// and never waits.
	/// </summary>
	void playCharSwitch (BaseSystemCutscene.EventCharSwitch evt) {
		int charNumber = evt.charNumber;

		if (!string.IsNullOrEmpty(evt.charName)) {
			bodyChar[charNumber].loadTexture(evt.charName);
			if (evt.mirror) {
				bodyChar[charNumber].transform.localPosition = new Vector3(-evt.charPos[0], evt.charPos[1], 0);
				bodyChar[charNumber].transform.localScale = new Vector3(-1, 1, 1);
			}
			else {
				bodyChar[charNumber].transform.localPosition = new Vector3(evt.charPos[0], evt.charPos[1], 0);
				bodyChar[charNumber].transform.localScale = Vector3.one;
			}
			UITexture bodySprite = bodyChar[charNumber].GetComponent<UITexture>();
			bodySprite.width = evt.charSize[0];
			bodySprite.height = evt.charSize[1];
		}

		if (!string.IsNullOrEmpty(evt.charFace)) {
			faceChar[charNumber].loadTexture(evt.charFace);
			if (evt.mirror) {
				faceChar[charNumber].transform.localPosition = new Vector3(-evt.facePos[0], evt.facePos[1], 0);
				faceChar[charNumber].transform.localScale = new Vector3(-1, 1, 1);
			}
			else {
				faceChar[charNumber].transform.localPosition = new Vector3(evt.facePos[0], evt.facePos[1], 0);
				faceChar[charNumber].transform.localScale = Vector3.one;
			}
			UITexture faceSprite = faceChar[charNumber].GetComponent<UITexture>();
			faceSprite.width = evt.faceSize[0];
			faceSprite.height = evt.faceSize[1];
		}

		playEvent();
	}

	/// <summary>
	/// Starts the typed reveal and does not advance; the cutscene waits here until skipText is
	/// called after the text is complete.
	/// </summary>
	void playTextShow (BaseSystemCutscene.EventTextShow evt) {
		textTitle.text = evt.shownTitle;
		textTitle.gameObject.SetActive(!string.IsNullOrEmpty(evt.shownTitle));

		textContent.text = string.Empty;
		dotTimeDelay = 0;
		textCounter = 0;
		textSpeed = evt.textSpeed;
		textDotDelay = evt.dotDelay;
		queuedText = getQueuedText(evt.shownText);

		textAudio.Play();
	}
	void playTextAnim (BaseSystemCutscene.EventTextAnim evt) {
		animText.animation[evt.animName].speed = (float) evt.animSpeed;
		animText.clipName = evt.animName;
		animText.onFinished.Clear();
		if (evt.animWait) animText.onFinished.Add(eventDelegate);
		else playEvent();
		animText.Play(true, false);
	}
	void playTextClear (BaseSystemCutscene.EventTextClear evt) {
		textContent.text = string.Empty;
		if (evt.clearTitle) {
			textTitle.text = string.Empty;
			textTitle.gameObject.SetActive(false);
		}
		playEvent();
	}
	
	void playInsetAnim (BaseSystemCutscene.EventInsetAnim evt) {
		if (!string.IsNullOrEmpty(evt.insetName)) {
			insetTxr.loadTexture(evt.insetName);
			insetTxr.GetComponent<AnimatedAlpha>().alpha = 1.0f;
			cutscenePanel.Refresh();
		}

		// Positions 0, 1 and 2 place the inset at centre, left and right; any other value leaves
		// it where it was.
		switch (evt.insetPosition) {
		case 0:
			animInset.transform.localPosition = new Vector3(0, 57, 0);
			break;
		case 1:
			animInset.transform.localPosition = new Vector3(-276, 57, 0);
			break;
		case 2:
			animInset.transform.localPosition = new Vector3(276, 57, 0);
			break;
		}

		animInset.animation[evt.animName].speed = (float) evt.animSpeed;
		animInset.clipName = evt.animName;
		animInset.onFinished.Clear();
		if (evt.animWait) animInset.onFinished.Add(eventDelegate);
		else playEvent();
		animInset.Play(true, false);
	}
	void playBgChange (BaseSystemCutscene.EventBgChange evt) {
		// The new background is loaded into the back layer, then drawn beneath the current one
		// (depth 15 under 16) so the fade-out of the front layer reveals it.
		int bgShown = 1 - frontBg;
		animBg[bgShown].gameObject.SetActive(true);
		bgTxr[bgShown].loadTexture(evt.bgNext);
		bgTxr[bgShown].GetComponent<AnimatedAlpha>().alpha = 1.0f;
		cutscenePanel.Refresh();
		bgTxr[frontBg].GetComponent<UITexture>().depth = 16;
		bgTxr[bgShown].GetComponent<UITexture>().depth = 15;

		if (evt.bgFade) {
			animBg[frontBg].animation["quest_cutscene_background_out_01"].speed = (float) evt.animSpeed;
			animBg[frontBg].clipName = "quest_cutscene_background_out_01";
			animBg[frontBg].onFinished.Clear();
			// bgDelegate is added before eventDelegate, so when waiting, the layers are swapped
			// before the next event starts.
			animBg[frontBg].onFinished.Add(bgDelegate);
			if (evt.animWait) animBg[frontBg].onFinished.Add(eventDelegate);
			else playEvent();
			animBg[frontBg].Play(true, false);
		} else {
			// Without a fade the swap happens immediately and the old front layer is just hidden.
			endBgChange();
			playEvent();
		}
	}
	void playTimeDelay (BaseSystemCutscene.EventTimeDelay evt) {
		// Does not call playEvent; FixedUpdate calls it when this countdown runs out.
		timeDelay = (float) evt.delay;
	}

	void playBGMSwitch(BaseSystemCutscene.EventSound evt) {
		AudioClip clip = Resources.Load<AudioClip>("08 Audio/" + evt.audioClip);
		BGMControl.GetInstance().startCutsceneBGM(clip);
		playEvent();
	}

	void playSFX(BaseSystemCutscene.EventSound evt) {
		AudioClip clip = Resources.Load<AudioClip>("08 Audio/" + evt.audioClip);
		NGUITools.PlaySound(clip);
		playEvent();
	}

	/// <summary>
	/// Hides the old front layer and flips the index, so the layer that was loaded becomes the
	/// front.
	/// </summary>
	void endBgChange () {
		animBg[frontBg].gameObject.SetActive(false);
		frontBg = 1 - frontBg;
	}

	void endEvent () {
		// isSkipped is reported and then reset so the next cutscene starts unskipped.
		UtilAnalytics.EndReadCutscene(isSkipped);
		BGMControl.GetInstance().stopCutsceneBGM();
		isPlaying = false;
		isSkipped = false;

		if (onFinished != null) {
			onFinished();
		}
	}

	public void skipAnimation () {
		isSkipped = true;
		stopAnimation();
		endEvent();
	}

	/// <summary>
	/// Word-wraps the text ahead of typing by measuring a hidden label, so words do not jump lines
	/// mid-reveal. With "a b c", where "a b" fits and "a b c" does not, the result is "a b\nc" and
	/// measuring restarts from "c".
	/// </summary>
	List<char> getQueuedText (string shownText) {
		// Splitting text based on dummy width

		string[] words = shownText.Split(' ');

		string virtualLine = words[0];
		string actualLine = words[0];

		for (int i = 1; i < words.Length; i ++) {
			virtualLine += " " + words[i];
			dummyContent.text = virtualLine;

			// Only the current line is measured, since virtualLine is reset to the word that
			// started a new line.
			if (dummyContent.width < textContent.width) {
				actualLine += " " + words[i];
			}
			else {
				actualLine += "\n" + words[i];
				virtualLine = words[i];
			}
		}

		return new List<char>(actualLine.ToCharArray());
	}

	void editorLog (string message) {
	}
}

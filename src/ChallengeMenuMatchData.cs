using UnityEngine;
using WellFired;

// Holds what the challenge match plays: its turn sequences (0 start, 1 opponent skills, 2 choose,
// 3-5 clash, 6 next turn, 7 end), the skill sequences of both sides, the animation clips picked per
// action, and the two stamina bars.
public class ChallengeMenuMatchData : MonoBehaviour
{
	private const float TRAIL_SPEED = 0.5f;

	public USSequencer[] animationSequence;
	public USSequencer[] playerSkillSequence;
	public USSequencer[] opponentSkillSequence;

	public AnimationClip[] playerAnimList;
	public AnimationClip[] playerBallAnimList;
	public AnimationClip[] opponentAnimList;
	public AnimationClip[] opponentBallAnimList;
	public AnimationClip[] actionClashAnimList;
	public AnimationClip challengeWinAnim;
	public AnimationClip challengeLoseAnim;

	// playback time the end sequence goes back to while it waits for the result to load
	public float endLoopTime;

	// stamina bars: the bar shows the current stamina, its trail follows it from the previous value
	public UISprite playerSTBar;
	public UISprite playerSTTrail;
	public UISprite opponentSTBar;
	public UISprite opponentSTTrail;

	void Update()
	{
		followBar(playerSTBar, playerSTTrail);
		followBar(opponentSTBar, opponentSTTrail);
	}

	public void setOnFinished(USSequencer.PlaybackDelegate onFinished)
	{
		foreach (USSequencer sequence in animationSequence)
		{
			sequence.PlaybackFinished = onFinished;
		}
	}

	public void setOnSkillFinished(USSequencer.PlaybackDelegate onFinished)
	{
		foreach (USSequencer sequence in playerSkillSequence)
		{
			sequence.PlaybackFinished = onFinished;
		}
		foreach (USSequencer sequence in opponentSkillSequence)
		{
			sequence.PlaybackFinished = onFinished;
		}
	}

	public void loopEndSequence()
	{
		animationSequence[7].SetPlaybackTime(endLoopTime);
	}

	public void setSTFull()
	{
		playerSTBar.fillAmount = 1f;
		playerSTTrail.fillAmount = 1f;
		opponentSTBar.fillAmount = 1f;
		opponentSTTrail.fillAmount = 1f;
	}

	public void modifyPlayerHP(float prevRate, float currRate)
	{
		modifyBar(playerSTBar, playerSTTrail, prevRate, currRate);
	}

	public void modifyOpponentHP(float prevRate, float currRate)
	{
		modifyBar(opponentSTBar, opponentSTTrail, prevRate, currRate);
	}

	private void modifyBar(UISprite bar, UISprite trail, float prevRate, float currRate)
	{
		bar.fillAmount = Mathf.Clamp(currRate, 0f, 1f);
		trail.fillAmount = Mathf.Clamp(prevRate, 0f, 1f);
	}

	private void followBar(UISprite bar, UISprite trail)
	{
		float diff = bar.fillAmount - trail.fillAmount;
		float step = TRAIL_SPEED * Time.deltaTime;
		if (Mathf.Abs(diff) <= step)
		{
			trail.fillAmount = bar.fillAmount;
		}
		else
		{
			trail.fillAmount += diff > 0 ? step : -step;
		}
	}
}

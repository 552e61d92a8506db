/*
 * Asset holding clip arrays for characters and for the ball.
 */
using UnityEngine;

public class AnimationHolder : ScriptableObject
{
	public AnimationClip[] characterAnimation;
	public AnimationClip[] ballAnimation;
}

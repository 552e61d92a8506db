/*
 * Only stores an animation clip set in the Inspector.
 */
using UnityEngine;

public class UtilUseqAnimSelector : MonoBehaviour {

	public AnimationClip animationClip;
}

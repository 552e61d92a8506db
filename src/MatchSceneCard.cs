/*
 * Passes a signal on to MatchScene.startCardSequence, which plays the armed card cutscene.
 */
using UnityEngine;

public class MatchSceneCard : MonoBehaviour {
	public MatchScene scene;

	private void OnSignal() 
	{
		scene.startCardSequence();
	}
}

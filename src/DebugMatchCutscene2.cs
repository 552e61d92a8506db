/*
 * Holds the JSON text asset that DebugMatchCutscene loads at startup.
 */
using UnityEngine;

public class DebugMatchCutscene2 : MonoBehaviour {
	public TextAsset debugCardData;
}

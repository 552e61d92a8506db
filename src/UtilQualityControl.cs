/*
 * Holds an inspector-set choice between SD and HD quality, with SD by default.
 */
using UnityEngine;

public class UtilQualityControl : MonoBehaviour {
	public enum Quality {
		SD,
		HD
	}

	public Quality desiredQuality = Quality.SD;
}

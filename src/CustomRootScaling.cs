/*
 * Keeps a manual height of 640 and an aspect-ratio limit of 1.42 as inspector settings.
 */
using UnityEngine;

public class CustomRootScaling : MonoBehaviour {

	public int manualHeight = 640;
	public float aspectRatioLimit = 1.42f;
	private UIRoot root;

	// Use this for initialization
	void Start () {
	}
}

/*
 * Shows a fixed version string on the attached UILabel.
 */
using UnityEngine;

public class LabelGameVersion : MonoBehaviour {
    void Start () {
		GetComponent<UILabel>().text = "Version : v1.1.5";
	}
}

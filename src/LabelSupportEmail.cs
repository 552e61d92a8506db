/*
 * Shows a fixed support contact on the attached UILabel.
 */
using UnityEngine;

public class LabelSupportEmail : MonoBehaviour
{
	void Start ()
	{
		GetComponent<UILabel>().text = "support@game-studio.example";
	}
}

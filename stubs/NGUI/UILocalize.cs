// Stands in for NGUI: UILocalize, which puts the localized text of key (its label's text if no key) on the label of its object.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	public string key;

	void Start()
	{
		UILabel label = GetComponent<UILabel>();
		if (label == null) return;
		if (string.IsNullOrEmpty(key)) key = label.text;
		label.text = Localization.Get(key);
	}
}

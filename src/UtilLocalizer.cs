/*
 * Sets the text of listed NGUI labels from localization keys when the object awakes, and offers
 * two checks. validateList reports empty, incomplete or doubly listed entries.
 * searchUnassignedLabels logs every child label that is in neither list. Labels in listCodeLabels
 * count as assigned, but Awake never changes them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UtilLocalizer : MonoBehaviour {
	
	[Serializable]
	public class LocalizePair {
		public UILabel label;
		public string keyLocalize;
	}

	public List<LocalizePair> listPairs;
	public List<UILabel> listCodeLabels;
	public bool validateList () {
		bool valid = true;

		if (listPairs == null || listPairs.Count == 0) {
			valid = false;
			Debug.LogError("Empty List!");
		}
		else {
			for (int i=0, iLen=listPairs.Count; i<iLen; ++i) {
				LocalizePair temp = listPairs[i];
				if (temp.label == null || string.IsNullOrEmpty(temp.keyLocalize)) {
					valid = false;
					Debug.LogError("[listPairs] Invalid Element in index : "+i);
				}

				// A label that appears both in a pair and in listCodeLabels is an error.
				if (listCodeLabels != null && temp.label != null
					&& listCodeLabels.IndexOf(temp.label) != -1) {
					valid = false;
					Debug.LogError("Multiple Label Listing : "+temp.label.name, temp.label);
				}
			}
		}

		if (listCodeLabels != null) {
			for (int i=0, iLen=listCodeLabels.Count; i<iLen; ++i) {
				UILabel temp = listCodeLabels[i];
				if (temp == null) {
					valid = false;
					Debug.LogError("[listCodeLabels] Invalid Element in index : "+i);
				}
			}
		}

		if (valid) {
			Debug.Log("List is Valid!");
		}
		
		return valid;
	}

	public void searchUnassignedLabels () {
		
		List<UILabel> blackList = new List<UILabel>();

		if (listPairs != null) {
			foreach (LocalizePair tempPair in listPairs) {
				if (tempPair.label != null) {
					blackList.Add(tempPair.label);
				}
			}
		}

		if (listCodeLabels != null) {
			foreach (UILabel tempCode in listCodeLabels) {
				if (tempCode != null) {
					blackList.Add(tempCode);
				}
			}
		}

		Debug.LogWarning("==== Searching Unassigned UILabel ====");
		// true includes inactive children, so hidden labels are checked too.
		foreach (UILabel tempLabel in this.transform.GetComponentsInChildren<UILabel>(true)) {
			if (blackList.IndexOf(tempLabel) == -1) {
				Debug.Log(tempLabel.name, tempLabel);
			}
		}

		Debug.LogWarning("==== Search Ended ====");
	}

	void Awake () {

		// Each pair needs a non-null label, which validateList checks. A null label throws here.
		foreach (LocalizePair temp in listPairs) {
			UILocalize localizeUsable = temp.label.GetComponent<UILocalize>();
			if (localizeUsable != null) { 
				// Any UILocalize on the label is removed. Unity's Destroy takes effect after the
				// current update, not at once.
				Destroy(localizeUsable);
				Debug.LogWarning("Destroying UILocalize in : "+temp.label.name);
			}

			temp.label.text = Localization.Get(temp.keyLocalize);
		}
	}
}

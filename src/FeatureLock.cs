/*
 * Shows either a locked or an active version of a UI block for one game feature. Awake turns the
 * inspector enum into a feature code and passes it to setLock, which asks the user singleton
 * whether that code is locked; forceLock sets the state without that query. Both end in
 * updateLock. It swaps the two blocks, enables or greys the button, and fills the info label with
 * the unlock requirement read from the config under the same code.
 */
using UnityEngine;

public class FeatureLock : MonoBehaviour {
	public GameObject blockLocked;
	public GameObject blockActive;
	public UIButton buttonActive;
	public UILabel infoLabel;
	public ConstFeature.FeatureID featureID;

	[HideInInspector]
	public bool isLocked = false;
	private string featureCode;

	void Awake(){
		string featureCode = string.Empty;
		switch(featureID){
		case ConstFeature.FeatureID.CARD: 					featureCode = "card"; break;
		case ConstFeature.FeatureID.CARD_LEVELUP: 			featureCode = "card_levelup"; break;
		case ConstFeature.FeatureID.CARD_EVOLVE: 			featureCode = "card_evolve"; break;
		case ConstFeature.FeatureID.CLUB: 					featureCode = "club"; break;
		case ConstFeature.FeatureID.EQUIPMENTS: 			featureCode = "equipments"; break;
		case ConstFeature.FeatureID.EQUIPMENTS_FUSE: 		featureCode = "equipment_fuse"; break;
		case ConstFeature.FeatureID.CONSUMABLES: 			featureCode = "consumables"; break;
		case ConstFeature.FeatureID.CHALLENGE: 				featureCode = "challenge"; break;
		case ConstFeature.FeatureID.COMPETITION: 			featureCode = "competition"; break;
		case ConstFeature.FeatureID.SIDEJOBS: 				featureCode = "sidejobs"; break;
		case ConstFeature.FeatureID.SHOPEQUIPMENTS: 		featureCode = "shop_equipments"; break;
		case ConstFeature.FeatureID.QUEST_CHANGECITY: 		featureCode = "quest_changecity"; break;
		// Enum values without a code leave the component untouched, so the blocks keep their scene
		// state until setLock or forceLock is called.
		default: return;
		}
		setLock(featureCode);
	}

	/// <summary>
	/// Sets the state without asking UserSelf. The info text still uses whatever code setLock last
	/// stored; with no code stored, the label is left as it was.
	/// </summary>
	public void forceLock(bool lockState){
		isLocked = lockState;
		updateLock();
	}
	
	public void setLock(string code){
		featureCode = code;
		isLocked = UserSelf.GetInstance().isFeatureLocked(featureCode);
		updateLock();
	}

	private void updateLock(){
		if(isLocked){
			if(blockLocked != null){
				blockLocked.SetActive(true);
			}
			if(blockActive != null){
				blockActive.SetActive(false);
			}
			if(buttonActive != null){
				buttonActive.isEnabled = false;
				UIButtonMulti buttonMulti = buttonActive.GetComponent<UIButtonMulti>();
				if(buttonMulti != null){
					buttonMulti.UpdateColor(false, true);
				}
			}
			// The config must hold an entry for the code with at least two numbers, since both
			// indexes are read.
			if(infoLabel != null && !string.IsNullOrEmpty(featureCode)){
				int[] requirement = SystemConfig.GetInstance().config.confLockedFeature[featureCode];
				string infoText = string.Empty;
				// A second value above 1 picks the two-value text: {10, 2} formats with 10 and 2,
				// while {10, 1} formats with 10 only.
				if(requirement[1] > 1){
					infoText = string.Format(Localization.Get("0000 General - Level Gen"), requirement[0], requirement[1]);
				} else {
					infoText = string.Format(Localization.Get("0000 General - Level"), requirement[0]);
				}
				infoLabel.text = infoText;
			}
		} else {
			if(blockLocked != null){
				blockLocked.SetActive(false);
			}
			if(blockActive != null){
				blockActive.SetActive(true);
			}
			if(buttonActive != null){
				buttonActive.isEnabled = true;
				UIButtonMulti buttonMulti = buttonActive.GetComponent<UIButtonMulti>();
				if(buttonMulti != null){
					buttonMulti.UpdateColor(true, true);
				}
			}
			if(infoLabel != null){
				infoLabel.text = string.Empty;
			}
		}
	}
}

/*
 * Fills one action row's labels from a VSData and a category config. setAction stores the action
 * type and both sources, and refresh reads them back, so setAction must come first. Labels are
 * found lazily by child name, and the status and stamina labels exist only when their flags are
 * set.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class ChallengeItemAction : MonoBehaviour {
	
	public bool statEnabled = false;
	public bool costEnabled = false;
	
	private UILabel statusLabel;
	private UILabel costLabel;
	private UILabel damageLabel;
	private UILabel nameLabel;
	
	private string actType;
	
	private BaseChallengeSimulator.VSData vsData;	
	private BaseSystemConfig.ChallengeCategories confCategory;
	
	private	bool isInit = false;
	// Use this for initialization
	void Awake(){
		initialize();
	}
	
	/// <summary>
	/// Runs from both Awake and refresh, guarded by isInit, so refresh works even if it is called
	/// before Awake.
	/// </summary>
	private void initialize () {
		if (!isInit) {
			if (statEnabled) {
				statusLabel = transform.Find("Label Status Combo").GetComponent<UILabel>();
			}
			if (costEnabled) {
				costLabel = transform.Find("Label ST").GetComponent<UILabel>();
			}
			damageLabel = transform.Find ("Label DMG").GetComponent<UILabel>();
			nameLabel = transform.Find ("Label Action Name").GetComponent<UILabel>();

			isInit = true;
		}
	}

	public void setAction(string type, BaseChallengeSimulator.VSData data, BaseSystemConfig.ChallengeCategories category) {
		actType = type;
		vsData = data;
		confCategory = category;
	}
	
	public string getAction() {
		return actType;
	}
	
	public void refresh() {
		initialize();
		UtilColor colorTable = UtilColor.GetInstance();
		if (statEnabled) {
			// The action needs at least two stats; the first two become the two format arguments.
			string[] stats = confCategory.actions[actType].stats;
			statusLabel.text = string.Format(Localization.Get("0401 Challenge - Stat"), stats[0], stats[1]);	
		}
		
		if (costEnabled) {
			// The VSData tables are indexed by the stored actType, so that action must be present
			// in each of them.
			costLabel.text = string.Format(Localization.Get ("0401 Challenge - Stamina Reduce"), vsData.turnCostStamina[actType]);
		}
		
		nameLabel.text = Localization.Get (string.Format("0401 Type - Action {0}", confCategory.actions[actType].actCode));
		int baseDamage = vsData.baseDamage[actType];
		int currentDamage = vsData.currentDamage[actType];
		damageLabel.text = UtilTextFormat.FormatNumber((long)currentDamage);
		// Current damage is compared with base damage: with base 100, a current 120 gets the
		// increased color and 80 gets the decreased one.
		if (currentDamage == baseDamage) {
			damageLabel.color = colorTable.colorDamageNormal;
		}else if (currentDamage > baseDamage) {
			damageLabel.color = colorTable.colorDamageIncreased;
		}else {
			damageLabel.color = colorTable.colorDamageDecreased;
		}
		
	}
}

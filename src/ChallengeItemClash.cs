/*
 * Shows the action chosen for the current turn. Its name, stamina cost and damage come from the
 * VSData entries keyed by turnActType, and the background tint follows the action's category.
 * setSkill repeats initialize so the item can be filled before Awake has run.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class ChallengeItemClash : MonoBehaviour {
	
	private UISprite bgSprite;
	private UILabel nameLabel;
	private UILabel damageLabel;
	private UILabel costLabel;
	
	private	bool isInit = false;
	
	void Awake() {
		initialize();
	}
	
	private void initialize () {
		if (!isInit) {
			bgSprite = gameObject.GetComponent<UISprite>();
			nameLabel = transform.Find("Label Action Name").GetComponent<UILabel>();
			damageLabel = transform.Find ("Label DMG").GetComponent<UILabel>();
			costLabel = transform.Find ("Label ST").GetComponent<UILabel>();
			
			isInit = true;
		}
	}
	
	public void setSkill(BaseChallengeSimulator.VSData vsData, BaseSystemConfig.ChallengeCategories category) {
		initialize();
		
		UtilColor colorTable = UtilColor.GetInstance();
		
		string actType = vsData.turnActType;
		// Position of the turn's type code in ATYPE_CODE; a value that matches none of the three
		// cases leaves the sprite's previous color in place.
		int atype = UtilGeneral.GetArrayIndex<string>(BaseChallengeSimulator.ATYPE_CODE, actType);
		switch (atype) {
			case BaseChallengeSimulator.ATYPE_AGGRESIVE:
				bgSprite.color = colorTable.colorATypeAggresive;
				break;
			case BaseChallengeSimulator.ATYPE_TRICK:
				bgSprite.color = colorTable.colorATypeTrick;
				break;
			case BaseChallengeSimulator.ATYPE_DEFENSIVE:
				bgSprite.color = colorTable.colorATypeDefensive;
				break;
		}

		nameLabel.text = Localization.Get(string.Format("0401 Type - Action {0}", category.actions[actType].actCode));

		costLabel.text = string.Format(Localization.Get("0401 Challenge - Stamina Reduce"), vsData.turnCostStamina[actType]);

		// Same rule as the action rows: equal damage uses the normal color, higher damage the
		// increased color and lower damage the decreased one.
		int baseDamage = vsData.baseDamage[actType];
		int currentDamage = vsData.currentDamage[actType];
		damageLabel.text = UtilTextFormat.FormatNumber((long)currentDamage);
		if (currentDamage == baseDamage) {
			damageLabel.color = colorTable.colorDamageNormal;
		}else if (currentDamage > baseDamage) {
			damageLabel.color = colorTable.colorDamageIncreased;
		}else {
			damageLabel.color = colorTable.colorDamageDecreased;
		}
	}
}

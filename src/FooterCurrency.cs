/*
 * Displays the player's currencies and stats from the user singleton in labels, and plays a plus
 * or minus popup whenever a label's number changes between refreshes. updateData reads each
 * assigned label's value and routes it through updateLabel. updateLabel compares that value
 * against the one remembered for the label. When focusCurrency is set, Awake saves the child
 * camera's depth and raises it to FOCUS_DEPTH, and setFocus then switches between the two depths.
 */
using UnityEngine;
using System.Collections.Generic;

public class FooterCurrency : MonoBehaviour {

	private const float FOCUS_DEPTH = 4.5f;

	public bool focusCurrency = false;
	private float defaultDepth;
	public UILabel expLabel;
	public UILabel levelLabel;
	public UILabel genLabel;
	public UILabel energyLabel;
	public UILabel conditionLabel;
	public UILabel cashLabel;
	public UILabel goldLabel;
	public UILabel fameLabel;
    public UILabel trainPointLabel;
    public UILabel ticketLabel;
    public UILabel blueprintLabel;
    public UILabel coinLabel;
    public UILabel spiritLabel;

	/// <summary>
	/// Last number shown in each label. A label gets a change animation only once it has an entry
	/// here, so its first update just records the value.
	/// </summary>
	private Dictionary<UILabel, int> lastValue;

	void Awake () {
		lastValue = new Dictionary<UILabel, int>();
		if(focusCurrency){
			Camera camera = GetComponentInChildren<Camera>();
			defaultDepth = camera.depth;
			camera.depth = FOCUS_DEPTH;
		}
	}

	/// <summary>
	/// true restores the depth saved in Awake and false returns to FOCUS_DEPTH. Without
	/// focusCurrency nothing changes, and defaultDepth was never saved.
	/// </summary>
	public void setFocus(bool focus){
		if(focusCurrency){
			Camera camera = GetComponentInChildren<Camera>();
			if(focus){
				camera.depth = defaultDepth;
			} else {
				camera.depth = FOCUS_DEPTH;
			}
		}
	}

	/// <summary>
	/// Labels left unassigned are skipped, so one component can serve footers that show only some
	/// of these values.
	/// </summary>
	public void updateData(){
		UserSelf userSelf = UserSelf.GetInstance();
		if(expLabel != null){
			updateLabel(expLabel, userSelf.experience, userSelf.getNextExpRateString());
		}
		if(levelLabel != null){
			updateLabel(levelLabel, userSelf.level);
		}
		if(genLabel != null){
			updateLabel(genLabel, userSelf.generation);
		}
		if(energyLabel != null){
			updateLabel(energyLabel, userSelf.energy, string.Format(Localization.Get("0000 General - Value Limit"), userSelf.energy, SystemConfig.GetInstance().config.confEnergy.max));
		}
        if(conditionLabel != null){
			updateLabel(conditionLabel, userSelf.condition, string.Format(Localization.Get("0000 General - Condition"), userSelf.condition));
			conditionLabel.color = UtilColor.GetInstance().getColorCondition(userSelf.condition);
		}
		if(cashLabel != null){
			updateLabel(cashLabel, userSelf.cash, UtilTextFormat.FormatNumber(userSelf.cash));
		}
		if(goldLabel != null){
			updateLabel(goldLabel, userSelf.gold, UtilTextFormat.FormatNumber(userSelf.gold));
		}
		if(fameLabel != null){
            updateLabel(fameLabel, userSelf.reputation, UtilTextFormat.FormatNumber(userSelf.reputation));
		}
        if (trainPointLabel != null){
            updateLabel(trainPointLabel, userSelf.trainPoints);
        }
        if (ticketLabel != null){
            updateLabel(ticketLabel, userSelf.getTokenAmount("TOK0003"));
        }
        if (blueprintLabel != null){
            updateLabel(blueprintLabel, userSelf.getTokenAmount("TOK0002"));
        }
        if (coinLabel != null){
            updateLabel(coinLabel, userSelf.getTokenAmount("TOK0001"));
        }
        if (spiritLabel != null){
            updateLabel(spiritLabel, userSelf.spirit, string.Format(Localization.Get("0000 General - Value Limit"), userSelf.spirit, SystemConfig.GetInstance().config.confSpirit.max));
        }
    }

	/// <summary>
	/// The displayed text is the number formatted by UtilTextFormat; the raw value is still what
	/// gets compared for the animation.
	/// </summary>
	public void updateLabel(UILabel label, int value){
		updateLabel(label,value,UtilTextFormat.FormatNumber(value));
	}

	public void updateLabel(UILabel label, int value, string text){
		// Example: last shown 100, now 70 gives diffValue -30, so the minus prefab is spawned
		// under the label's parent with the text from GetDiffValue(-30). An unchanged value spawns
		// nothing.
		if(lastValue.ContainsKey(label) && lastValue[label] != value){
			int oldValue = lastValue[label];
			int diffValue = value - oldValue;
			string animationPrefabName = (diffValue < 0) ? "00 Prefab/General/General - Currency Animation Minus" : "00 Prefab/General/General - Currency Animation Plus";
			string difference = UtilGeneral.GetDiffValue(diffValue);

			UtilGeneral.ShowPrefab(animationPrefabName, label.transform.parent).GetComponent<CurrencyAnimation>().setText(difference);
		}
		// Recorded after the comparison, so the next call compares against this refresh.
		lastValue[label] = value;
		label.text = text;
	}

}

/*
 * Shows one spirit info popup at a time: ShowPopup refuses while HoldCheck is set, then fills the
 * labels with spirit, maximum, bonus stats and tier name and picks a tier image; hide clears the
 * flag.
 */
using UnityEngine;

public class PopupSpiritInfo : MonoBehaviour {
	public static bool HoldCheck;

	public UtilUITextureSwitcher TextureTier;
	
	public UILabel LabelSpirit;
	public UILabel LabelBonusStats;
	public UILabel LabelTierStatus;

	public static void Reset(){
		HoldCheck = false;
	}
	
	public static void ShowPopup(){
		if(HoldCheck){
			return;
		}

		HoldCheck = true;

		GameObject windowPrefab = UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Spirit Info");
		windowPrefab.GetComponent<PopupSpiritInfo>().setResult();
	}
	
	public void setResult(){
		UserSelf userSelf = UserSelf.GetInstance();
		BaseSystemConfig.ConfigSpirit spirit = SystemConfig.GetInstance().config.confSpirit;

		string status = userSelf.getSpiritTierCode();

        // The limit format gets current spirit first, then the configured maximum from confSpirit.
        LabelSpirit.text = string.Format(Localization.Get("0000 General - Value Limit"),userSelf.spirit,spirit.max);
        LabelBonusStats.text = string.Format(Localization.Get("0000 Popup Spirit - bonus stats"),userSelf.getSpiritBonusStatsAmount());
		// The tier code drives both the localization key and the texture; an unlisted code still
		// gets text from its own key but an empty texture name.
		LabelTierStatus.text = Localization.Get("0000 Popup Spirit - tier_"+status);
		switch(status){
		case "fury":{
			TextureTier.loadTexture("match_spirit_unrestrainedfury");
			break;
		}
		case "spirited":{
			TextureTier.loadTexture("match_spirit_highlyspirited");
			break;
		}
		case "excited":{
			TextureTier.loadTexture("match_spirit_superexcited");
			break;
		}
		case "vibrant":{
			TextureTier.loadTexture("match_spirit_vibrant");
			break;
		}
		case "calm":{
			TextureTier.loadTexture("match_spirit_calm");
			break;
		}
		default:{
			TextureTier.loadTexture(string.Empty);
			break;
		}
		}
	
	}

	public void hide(){
		HoldCheck = false;
		Destroy(this.gameObject);
	}
}

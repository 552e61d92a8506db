/*
 * Shows one good as an icon, a name and an optional quantity. A setGoods overload records what the
 * good is, and refresh, which must follow it, turns that record into the sprite and label;
 * setQuantity writes and shows the quantity label directly.
 */
using UnityEngine;

public class GoodsDetailMedium : MonoBehaviour {

	public enum GOODS_TYPE {
		EXP,
		CASH,
		GOLD,
		FAME,
		TOKEN,
		CONSUMABLE
	}

	public UISprite iconSprite;
	public UILabel nameLabel;
	public UILabel labelQuantity;

	private GOODS_TYPE mType;
	private string mItemID;
	private string mName;

	/// <summary>
	/// Meant for the four fixed kinds; a TOKEN or CONSUMABLE passed here leaves the item ID empty,
	/// so refresh would set the bare icon prefix and an empty name.
	/// </summary>
	public void setGoods(GOODS_TYPE type){
		mType = type;
		mItemID = string.Empty;
		mName = string.Empty;
	}

	public void setGoods(BaseSystemToken token){
		mType = GOODS_TYPE.TOKEN;
		mItemID = token.itemID;
		mName = token.name;
	}

	public void setGoods(BaseSystemConsumable consumable){
		mType = GOODS_TYPE.CONSUMABLE;
		mItemID = consumable.itemID;
		mName = consumable.name;
	}

	public void setQuantity(string quantityString){
		labelQuantity.gameObject.SetActive (true);
		labelQuantity.text = quantityString;
	}

	public void refresh(){
		string spriteName = string.Empty;
		string name = mName;
		switch (mType) {
		case GOODS_TYPE.EXP:
			spriteName = "home_icon_xp_01";
			name = Localization.Get ("0000 Rewards - Exp");
			break;
		case GOODS_TYPE.CASH:
			spriteName = "home_icon_money_01";
			name = Localization.Get ("0000 Rewards - Cash");
			break;
		case GOODS_TYPE.GOLD:
			spriteName = "home_icon_gold_01";
			name = Localization.Get ("0000 Rewards - Gold");
			break;
		case GOODS_TYPE.FAME:
			spriteName = "home_icon_fame_01";
			name = Localization.Get ("0000 Rewards - Fame");
			break;
		case GOODS_TYPE.TOKEN:
			spriteName = "icon_token_" + mItemID;
			break;
		case GOODS_TYPE.CONSUMABLE:
			spriteName = "icon_consumable_" + mItemID;
			break;
		}
		iconSprite.spriteName = spriteName;
		nameLabel.text = name;
	}
}

/*
 * The level-up submenu supplies the materials base with its maximum of picks,
 * confSkillCards.maxExpMat, and extends adjustMaterials, which reruns on each pick and shows the
 * total exp and a previewed card. levelupCard opens the confirmation. Its accept, onAccept, opens
 * the progression popup and sends the card with its picks through AddCardExp, and onLevelup takes
 * the server's cards and returns to the main menu.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

/*
 * The skill card screen's level-up submenu: the card to level up, the cards picked from the inventory to
 * feed it (the exp they give previewed on the card), and the level-up through the confirmation,
 * progression and result popups.
 */
public class SkillCardMenuLevelup : SkillCardMenuMaterials
{
	public UILabel expLabel;

	protected override int getMaxMaterials() {
		return SystemConfig.GetInstance().config.confSkillCards.maxExpMat;
	}

	protected override void adjustMaterials() {
		base.adjustMaterials();

		int exp = action.getMaterialExp(materials);
		expLabel.text = UtilTextFormat.FormatNumber(exp);

		BaseUserSelf.UserCard preview = new BaseUserSelf.UserCard(mCard);
		preview.experience += exp;
		int maxLevel = action.getMaxCardLevel(preview.rank);
		// Levels are added one at a time while the next level's rate is positive and reached, up
		// to the rank's max. Example: level 3 with 120 experience, rate of level 4 = 100 and rate
		// of level 5 = 200, ends at level 4.
		while (preview.level < maxLevel && action.getExpRate(preview.level + 1) > 0 && preview.experience >= action.getExpRate(preview.level + 1)) {
			preview.level++;
		}

		cardDetail.setCard(mCard);
		// With no picks the preview is cleared rather than showing an unchanged card.
		cardDetail.setPreviewCard(materials.Count > 0 ? preview : null);
		cardDetail.refresh();

		if (materials.Count > 0) {
			screen.footer.enableAction();
		} else {
			screen.footer.disableAction();
		}
	}

	public void levelupCard() {
		if (mCard == null || materials.Count == 0) {
			Debug.LogWarning(Localization.Get("0801 Error - No Material"));
			return;
		}
		screen.popupConfirmation.showLevelup(mCard, onAccept);
	}

	private void onAccept() {
		ActionRequest.RequestCallback callback = screen.popupConfirmation.showLevelupProgression(onLevelup);
		CardRequestHandler.AddCardExp(mCard.itemID, mCard.uidx, materials, callback);
	}

	private void onLevelup(string type, JObject data) {
		screen.popupConfirmation.hide();
		// This is read before the sync so that the result popup gets the level from before the
		// level-up.
		int prevLevel = mCard.level;

		user.syncDataWithJSON("cards", data["usercards"]);
		user.modifySpirit((int)data["spiritincr"]);
		// The card is looked up again by item id and uidx after the sync so the popups show the
		// server's data.
		BaseUserSelf.UserCard card = user.getCard(mCard.itemID, mCard.uidx);
		// Clearing mCard makes the next refresh do nothing until setCard picks a card again.
		mCard = null;
		materials.Clear();

		screen.popupProgression.gameObject.SetActive(true);
		screen.popupProgression.show(card, () => screen.popupResult.showLevelup(card, prevLevel));
		screen.showMenuMain();
	}
}

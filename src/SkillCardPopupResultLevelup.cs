/*
 * Shows a level-up result with the old and new levels and a large card detail.
 */
using UnityEngine;

public class SkillCardPopupResultLevelup : MonoBehaviour
{
    public GameObject titleObject;
    public UILabel nameLabel;
    public UILabel prevLevelLabel;
    public UILabel currLevelLabel;

    public SkillCardDetailLarge cardDetail;

    public void show(BaseUserSelf.UserCard card, int prevLevel)
    {
        // The title is hidden when the level did not change, for example when prevLevel 5 equals
        // card.level 5.
        if (card.level == prevLevel) {
            titleObject.SetActive(false);
        } else {
            titleObject.SetActive(true);
        }

        nameLabel.text = card.name;
        prevLevelLabel.text = string.Format(Localization.Get("0000 General - Level"), prevLevel);
        currLevelLabel.text = string.Format(Localization.Get("0000 General - Level"), card.level);

        cardDetail.setCard(card);
        cardDetail.refresh();
    }
}

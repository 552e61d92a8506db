/*
 * Shows the failed-evolution result with the card's name and medium detail.
 */
using UnityEngine;

public class SkillCardPopupResultEvolveFailed : MonoBehaviour
{
    public UILabel nameLabel;

    public SkillCardDetailMedium cardDetail;

    public void show(BaseUserSelf.UserCard card)
    {
        nameLabel.text = card.name;
        cardDetail.setCard(card);
        cardDetail.refresh();
    }
}

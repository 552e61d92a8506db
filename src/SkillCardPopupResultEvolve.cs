/*
 * Shows an evolution result: the new and previous names plus a large detail of the evolved card.
 */
using UnityEngine;

public class SkillCardPopupResultEvolve : MonoBehaviour
{
    public UILabel prevNameLabel;
    public UILabel currNameLabel;
    public SkillCardDetailLarge cardDetail;

    public void show(BaseUserSelf.UserCard card, string prevName)
    {
        currNameLabel.text = card.name;
        prevNameLabel.text = prevName;

        cardDetail.setCard(card);
        cardDetail.refresh();
    }
}

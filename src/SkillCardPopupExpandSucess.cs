/*
 * Sets the title and text of the success popup for either a capacity expansion or a slot unlock.
 * The expand text includes the configured capacity increase, and the config is loaded on first
 * use.
 */
using UnityEngine;

public class SkillCardPopupExpandSucess : MonoBehaviour
{
    public UILabel labelTitle;
    public UILabel labelInfo;

    private bool isInit;
    private BaseSystemConfig.ConfigSkillCard confSkillCards;
    
    private void initialize()
    {
        if (!isInit) {
            isInit = true;
            confSkillCards = SystemConfig.GetInstance().config.confSkillCards;
        }
    }
    
    public void setActionType(SkillCardDetailMedium.CardDetailType _type)
    {
        initialize();
        // Any other type leaves the labels as they were.
        switch(_type) {
        case SkillCardDetailMedium.CardDetailType.AddSlot:
            labelTitle.text = Localization.Get("0801 Expand Success - Title");
            labelInfo.text = string.Format(Localization.Get("0801 Expand Success - Info"), confSkillCards.maxQtyInc);
            break;
        case SkillCardDetailMedium.CardDetailType.UnlockSlot:
            labelTitle.text = Localization.Get("0801 Unlock Slot Success - Title");
            labelInfo.text = Localization.Get("0801 Unlock Slot Success - Info");
            break;
        }
    }
}

/*
 * Shows the user's card count against the max capacity, prefixed with the capacity-max colour
 * string.
 */
using UnityEngine;
using System;

public class SkillCardPopupInvalidCapacity : MonoBehaviour
{
    public UILabel labelCapacity;

    public void adjustInfo()
    {
        UtilColor utilColor = UtilColor.GetInstance();
        UserSelf user = UserSelf.GetInstance();
        string colorRed = utilColor.colorCapacityMax;
        string numberInfo = string.Format(Localization.Get("0000 General - Value Limit"), 
            user.cards.Count, user.maxCardQty);
        // The colour string goes in front so the whole count is drawn in that colour.
        labelCapacity.text = colorRed + numberInfo;
    }
}

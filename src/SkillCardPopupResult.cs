/*
 * Container for the level-up, evolve and evolve-failed result popups; each show activates the
 * container and one child.
 */
using UnityEngine;

public class SkillCardPopupResult : MonoBehaviour
{
    public SkillCardPopupResultLevelup popupLevelup;
    public SkillCardPopupResultEvolve popupEvolve;
    public SkillCardPopupResultEvolveFailed popupEvolveFail;

    public void showLevelup(BaseUserSelf.UserCard mCard, int prevLevel)
    {
        gameObject.SetActive(true);
        popupLevelup.gameObject.SetActive(true);
        popupLevelup.show(mCard, prevLevel);
    }

    public void showEvolution(BaseUserSelf.UserCard card, string prevName)
    {
        gameObject.SetActive(true);
        popupEvolve.gameObject.SetActive(true);
        popupEvolve.show(card, prevName);
    }

    public void showEvolveFail(BaseUserSelf.UserCard card)
    {
        gameObject.SetActive(true);
        popupEvolveFail.gameObject.SetActive(true);
        popupEvolveFail.show(card);
    }

    /// <summary>
    /// Deactivates all three children, so the next show starts with only one visible.
    /// </summary>
    public void hide()
    {
        gameObject.SetActive(false);

        popupLevelup.gameObject.SetActive(false);
        popupEvolve.gameObject.SetActive(false);
        popupEvolveFail.gameObject.SetActive(false);
    }

}

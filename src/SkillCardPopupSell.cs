/*
 * Sells the cards chosen through setCards, showing their total price. Price updates wait until
 * both Awake has run and cards are set, and they run again on every enable. A successful sale
 * resets the main menu and refreshes it along with the detail strip and footer.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class SkillCardPopupSell : MonoBehaviour
{
    public SkillCardScreen screen;
    public UILabel sellPriceLabel;

    private SkillCardAction action;
    private List <BaseUserSelf.UserCard> mCards;
    private bool isInit;

    private void Awake()
    {
        action = SkillCardAction.GetInstance();
        isInit = true;
    }

    private void OnEnable()
    {
        adjustPrice();
    }

    /// <summary>
    /// Skips until Awake has cached the action and a card list exists; OnEnable can run before
    /// setCards.
    /// </summary>
    private void adjustPrice()
    {
        if (!isInit || mCards == null)
            return;

        int sellPrice = action.getSellPrice(mCards);
        sellPriceLabel.text = UtilTextFormat.FormatNumber(sellPrice);
    }

    public void setCards(List <BaseUserSelf.UserCard> cards)
    {
        mCards = cards;
        adjustPrice();
    }

    /// <summary>
    /// An "error" value of "#0" means success; any other value is only logged and no view is
    /// refreshed.
    /// </summary>
    public void sellCards()
    {
        JObject resultObj = action.sellCards(mCards);

        if ((string)resultObj["error"] == "#0") {
            screen.mainMenu.resetSelected();
            screen.mainMenu.resetSell();
            screen.mainMenu.setDetailCard();
            screen.mainMenu.refresh();
            screen.detailMenu.refresh();
            screen.footer.updateFooter();
        } else {
            Debug.LogWarning(resultObj["error"]);
        }
    }
}

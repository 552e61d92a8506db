/*
 * Configures a popup telling the player a cost can't be paid, with the required and owned amounts
 * and a matching icon and title. setDataGeneral picks a layout per cost type. The general layout
 * has confirm and cancel buttons that both destroy the popup; the linking layout has one button
 * that runs a follow-up action and then destroys the popup. setDataToken stores the token id first
 * because the token icon name is built from it.
 */
using UnityEngine;

public class GeneralPopupCostNotEnough : MonoBehaviour {

    public enum CostType
    {
        Cash,
        Gold,
        Energy,
        Condition,
        TrainingPoint,
        Token,
    }

    private enum Layout
    {
        General,
        Linking,
    }

    public UISprite iconCostRequired;
    public UISprite iconCostOwned;
    public UILabel labelCostAmount;
    public UILabel labelOwnedAmount;
    public UILabel labelTitle;
    public GameObject layoutButtonsGeneral;
    public GameObject layoutButtonsLinking;
    public UIButton buttonLinking;
    public UIButton buttonConfirm;
    public UIButton buttonCancel;

    private string itemID;

    public void setDataToken(int costAmount, int ownedAmount, string tokenID)
    {
        // Must be stored before setDataGeneral, which reads it for the sprite name.
        itemID = tokenID;
        setDataGeneral(CostType.Token, costAmount, ownedAmount);
    }

    public void setDataGeneral(CostType costType, int costAmount, int ownedAmount)
    {
        // The setLayout or setLayoutLinking call below decides which button block actually stays
        // visible.
        layoutButtonsGeneral.SetActive(true);

        labelCostAmount.text = UtilTextFormat.FormatNumber(costAmount);
        labelOwnedAmount.text = UtilTextFormat.FormatNumber(ownedAmount);

        // Both general buttons only destroy the popup; Set replaces earlier handlers, so reusing
        // the popup does not stack closes.
        EventDelegate.Set(buttonConfirm.onClick, closePopup);
        buttonConfirm.GetComponentInChildren<UILabel>().text = Localization.Get("0000 Confirmation - OK");
        EventDelegate.Set(buttonCancel.onClick, closePopup);
        buttonCancel.GetComponentInChildren<UILabel>().text = Localization.Get("0000 Confirmation - Cancel");
        switch (costType)
        {
            case CostType.Cash:
                setLayout(Layout.General);
                labelTitle.text = string.Format(Localization.Get("0000 General Cost - Title"), Localization.Get("0000 General Cost - Cash"));
                // The required and owned icons always share one sprite name.
                iconCostRequired.spriteName = iconCostOwned.spriteName = "home_icon_money_01";
                break;

            case CostType.Gold:
                // Gold links to the premium scene, but the linking button is disabled right after,
                // so it is shown without accepting clicks.
                setLayoutLinking(openPremiumScreen, Localization.Get("0000 General Cost - Action Add Gold"));
                labelTitle.text = string.Format(Localization.Get("0000 General Cost - Title"), Localization.Get("0000 General Cost - Gold"));
                iconCostRequired.spriteName = iconCostOwned.spriteName = "home_icon_gold_01";
                buttonLinking.isEnabled = false;
                break;

            case CostType.Energy:
                setLayoutLinking(showPopupRefillEnergy, Localization.Get("0000 General Cost - Action Refill"));
                labelTitle.text = string.Format(Localization.Get("0000 General Cost - Title"), Localization.Get("0000 General Cost - Energy"));
                iconCostRequired.spriteName = iconCostOwned.spriteName = "home_icon_energy_01";
                break;

            case CostType.Condition:
                setLayout(Layout.General);
                labelTitle.text = string.Format(Localization.Get("0000 General Cost - Title"), Localization.Get("0000 General Cost - Condition"));
                iconCostRequired.spriteName = iconCostOwned.spriteName = "home_icon_cnd_01";
                break;

            case CostType.TrainingPoint:
                setLayout(Layout.General);
                labelTitle.text = string.Format(Localization.Get("0000 General Cost - Title"), Localization.Get("0000 General Cost - Training Point"));
                iconCostRequired.spriteName = iconCostOwned.spriteName = "general_icon_training_01";
                break;

            case CostType.Token:
                setLayout(Layout.General);
                labelTitle.text = string.Format(Localization.Get("0000 General Cost - Title"), Localization.Get("0000 General Cost - Token"));
                // Example: tokenID TOK0002 gives the sprite name general_icon_token_TOK0002.
                iconCostRequired.spriteName = iconCostOwned.spriteName = "general_icon_token_" + itemID;
                break;

            // Reached only by a value outside the named cost types; both icons then get no sprite
            // name.
            default:
                setLayout(Layout.General);
                labelTitle.text = string.Format(Localization.Get("0000 General Cost - Title"), Localization.Get("0000 General - None"));
                iconCostRequired.spriteName = iconCostOwned.spriteName = null;
                break;
        }
    }

    private void openPremiumScreen()
    {
        SceneManager.GetInstance().gotoScene("1901 Premiums");
    }

    private void showPopupRefillEnergy()
    {
        PopupRecovery.ShowPopupRefill(PopupRecovery.RecoverType.REFILL_ENERGY, null);
    }

    private void closePopup()
    {
        // Destroys the popup object itself; no hidden state is kept for reuse.
        Destroy(gameObject);
    }

    private void setLayout(Layout layout)
    {
        switch(layout)
        {
            case Layout.General:
                layoutButtonsGeneral.SetActive(true);
                layoutButtonsLinking.SetActive(false);
                break;

            case Layout.Linking:
                layoutButtonsGeneral.SetActive(false);
                layoutButtonsLinking.SetActive(true);
                break;
        }
    }

    private void setLayoutLinking(EventDelegate.Callback callback, string buttonText)
    {
        setLayout(Layout.Linking);

        EventDelegate.Set(buttonLinking.onClick, callback);
        // Added after Set, so the follow-up action runs first and the popup is destroyed second.
        EventDelegate.Add(buttonLinking.onClick, closePopup);
        buttonLinking.GetComponentInChildren<UILabel>().text = buttonText;
    }
}

/*
 * Fills the home header with level, generation, experience, energy, condition, gold and cash from
 * the user singleton, and keeps the energy and condition countdowns current. Awake caches the user
 * and config, marks the header ready and draws it. updateScreen applies any pending regeneration
 * first, so gains show as a plus animation, then writes every label and runs the countdown step.
 * The refill popups receive updateScreen as their callback so the header can be redrawn.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class HomeHeader : MonoBehaviour{
    //user data
    public UILabel levelLabel;
    public UILabel labelLevelMax;
    public UILabel generationLabel;
    public UILabel expLabel;
    public UISprite expSprite;
    public UILabel energyLabel;
    public UISprite energySprite;
    public UILabel conditionLabel;
    public UILabel goldLabel;
    public UILabel cashLabel;
    public UIButton btnAddGold;

    public GameObject energyCountdown;
    public UILabel energyTimeLabel;
    public Transform energyCurrency;

    public GameObject conditionCountdown;
    public UILabel conditionTimeLabel;
    public Transform conditionCurrency;

    //object
    private UserSelf user;
    private BaseSystemConfig config;
    /// <summary>
    /// Guards updateScreen so that calls arriving before Awake do nothing.
    /// </summary>
    private bool isInit = false;


    private void Awake(){
        user = UserSelf.GetInstance();
        config = SystemConfig.GetInstance().config;

        isInit = true;
        btnAddGold.isEnabled = false; //in Free to play gold------------
        updateScreen();
    }

    /// <summary>
    /// Snapshots energy and condition, lets the user apply regeneration, and spawns a plus
    /// animation under the matching currency transform for each value that rose. Drops spawn
    /// nothing.
    /// </summary>
    private void checkEnergyCondRegen(){
        int oldEnergy = user.energy;
        int oldCondition = user.condition;

        user.checkEnergyCondRegen();

        if(user.energy > oldEnergy){
            string strDiff = UtilGeneral.GetDiffValue(user.energy - oldEnergy);
            UtilGeneral.ShowPrefab("00 Prefab/General/General - Currency Animation Plus", energyCurrency).GetComponent<CurrencyAnimation>().setText(strDiff);
        }

        if(user.condition > oldCondition){
            string strDiff = UtilGeneral.GetDiffValue(user.condition - oldCondition);
            UtilGeneral.ShowPrefab("00 Prefab/General/General - Currency Animation Plus", conditionCurrency).GetComponent<CurrencyAnimation>().setText(strDiff);
        }
    }

    private void updateEnergyCondRegen(){
        // Runs only while a countdown is visible, which updateScreen sets when energy or condition
        // is below its maximum.
        if(energyCountdown.activeSelf || conditionCountdown.activeSelf){
            int nowTime = UtilTime.GetCurrentTimestamp();
            int energyRegenTime = user.getEnergyRegenTime(nowTime);
            int condRegenTime = user.getCondRegenTime(nowTime);

            // A negative time left on a visible countdown means a regeneration tick is already
            // due.
            bool bulletProofEnergy = (energyCountdown.activeSelf && energyRegenTime < 0);
            bool bulletProofCond = (conditionCountdown.activeSelf && condRegenTime < 0);

            // Applies the due regeneration, redraws energy and condition, hides countdowns that
            // reached their maximum, then recurses. The recursion stops once no visible countdown
            // is overdue or both countdowns are hidden.
            if(bulletProofEnergy || bulletProofCond){
                checkEnergyCondRegen();

                int maxEnergy = config.confEnergy.max;
                // The float casts prevent integer division; for example, energy 30 of a max of 50
                // fills 0.6.
                energySprite.fillAmount = (float)user.energy / (float)maxEnergy;
                energyLabel.text = string.Format(Localization.Get("0000 General - Value Limit"), user.energy, maxEnergy);
                conditionLabel.text = string.Format(Localization.Get("0000 General - Condition"), user.condition);

                energyCountdown.SetActive(!user.isEnergyMax());
                conditionCountdown.SetActive(!user.isCondMax());

                updateEnergyCondRegen();
            }
            else{
                // In this branch neither flag is set, so both countdown labels receive their
                // formatted time left.
                if(!bulletProofEnergy) energyTimeLabel.text = UtilTime.GetFormattedTimeLeft(energyRegenTime, UtilTime.TimeFormat.TIMELEFT);
                if(!bulletProofCond) conditionTimeLabel.text = UtilTime.GetFormattedTimeLeft(condRegenTime, UtilTime.TimeFormat.TIMELEFT);
            }
        }
    }

    public void updateScreen(){
        if(!isInit){
            return;
        }

        checkEnergyCondRegen();

        user.checkCardSlots();
        int maxEnergy = config.confEnergy.max;
        float experienceRate = user.getNextExpRate();

        levelLabel.text = UtilTextFormat.FormatNumber(user.level);
        // Passing an empty first value leaves only the maximum level in the limit format.
        labelLevelMax.text = string.Format(Localization.Get("0000 General - Value Limit"), string.Empty, config.confCharExp.maxLvl);
        generationLabel.text = UtilTextFormat.FormatNumber(user.generation);
        expSprite.fillAmount = experienceRate;
        energyLabel.text = string.Format(Localization.Get("0000 General - Value Limit"), user.energy, maxEnergy);
        energySprite.fillAmount = (float)user.energy / (float)maxEnergy;
        conditionLabel.text = string.Format(Localization.Get("0000 General - Condition"), user.condition);
        conditionLabel.color = UtilColor.GetInstance().getColorCondition(user.condition);
        goldLabel.text = UtilTextFormat.FormatNumber(user.gold);
        cashLabel.text = UtilTextFormat.FormatNumber(user.cash);

        // A value of -1 from getNextExpAmmount selects the level max text instead of the rate
        // string.
        expLabel.text = (user.getNextExpAmmount() != -1) ? user.getNextExpRateString() : Localization.Get("0201 Header - Level Max");
        energyCountdown.SetActive(!user.isEnergyMax());
        conditionCountdown.SetActive(!user.isCondMax());

        updateEnergyCondRegen();
    }

    public void showPopupRefillEnergy(){
        PopupRecovery.ShowPopupRefill(PopupRecovery.RecoverType.REFILL_ENERGY, new PopupRecovery.OnRefill(updateScreen));
    }

    public void showPopupRefillCondition(){
        PopupRecovery.ShowPopupRefill(PopupRecovery.RecoverType.REFILL_CONDITION, new PopupRecovery.OnRefill(updateScreen));
    }
}

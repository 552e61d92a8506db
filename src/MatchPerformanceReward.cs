/*
 * Looks up the widgets of a match reward popup by fixed child paths when the object wakes, then
 * fills them with either real results or fixed intro values. Awake caches every label and sprite
 * and spawns a particle effect, so it must have run before setData or setDataIntro, which read
 * those cached fields without null checks. Both setters fill the same widgets, covering
 * performance counts, per-category cash, totals and delivery. Both then hook the caller's close
 * callback onto the finish event of the Accept button's tween.
 */
using UnityEngine;

public class MatchPerformanceReward : MonoBehaviour
{
    private UILabel perfGoalLabel;
    private UILabel perfAssistLabel;
    private UILabel perfTackleLabel;
    private UILabel perfSaveLabel;
    private UILabel perfRatingLabel;
    private UISprite perfCSheetSprite;
    private UISprite perfMomSprite;
    private UILabel cashGoalLabel;
    private UILabel cashAssistLabel;
    private UILabel cashTackleLabel;
    private UILabel cashSaveLabel;
    private UILabel cashRatingLabel;
    private UILabel cashCSheetLabel;
    private UILabel cashMomLabel;
    private UILabel cashRewardLabel;
    private UILabel expRewardLabel;
    private UILabel fameRewardLabel;
    private UILabel deliveryTimeLabel;
    private GameObject deliveryCheckBlock;
    private UIPlayTween closePopupTween;

    private void Awake ()
    {
        // Each Find chain depends on the exact hierarchy names; Transform.Find returns null for a
        // missing child, so a renamed node makes the next Find or GetComponent throw.
        Transform performance = base.transform.Find("Content Performance Rewards").Find("Content").Find("Content 1").Find("Block My Performance").Find("Container Label");
        this.perfGoalLabel = performance.Find("Content 1 - Goals").GetComponent<UILabel>();
        this.perfAssistLabel = performance.Find("Content 2 - Assist").GetComponent<UILabel>();
        this.perfTackleLabel = performance.Find("Content 3 - Tackles").GetComponent<UILabel>();
        this.perfSaveLabel = performance.Find("Content 4 - Saves").GetComponent<UILabel>();
        this.perfRatingLabel = performance.Find("Content 5 - Rating").GetComponent<UILabel>();
        // Clean sheet and man of the match are yes/no values, so they are cached as sprites and
        // shown as check marks rather than numbers.
        this.perfCSheetSprite = performance.Find("Content 6 - Clean Sheet").GetComponent<UISprite>();
        this.perfMomSprite = performance.Find("Content 7 - MoM").GetComponent<UISprite>();

        // The cash column is a sibling container whose seven labels line up row for row with the
        // performance labels above.
        Transform reward = base.transform.Find("Content Performance Rewards").Find("Content").Find("Content 1").Find("Container Label Cash Reward");
        this.cashGoalLabel = reward.Find("Label Content 1 - Goals").GetComponent<UILabel>();
        this.cashAssistLabel = reward.Find("Label Content 2 - Assist").GetComponent<UILabel>();
        this.cashTackleLabel = reward.Find("Label Content 3 - Tackles").GetComponent<UILabel>();
        this.cashSaveLabel = reward.Find("Label Content 4 - Saves").GetComponent<UILabel>();
        this.cashRatingLabel = reward.Find("Label Content 5 - Rating").GetComponent<UILabel>();
        this.cashCSheetLabel = reward.Find("Label Content 6 - Clean Sheet").GetComponent<UILabel>();
        this.cashMomLabel = reward.Find("Label Content 7 - MoM").GetComponent<UILabel>();

        // The totals block holds the summed cash, experience and fame figures, one label per
        // nested container.
        Transform total = base.transform.Find("Content Performance Rewards").Find("Content").Find("Content 2");
        this.cashRewardLabel = total.Find("Container Cash Reward").Find("Label Cash Reward").GetComponent<UILabel>();
        this.expRewardLabel = total.Find("Container Exp Reward").Find("Label Exp Reward").GetComponent<UILabel>();
        this.fameRewardLabel = total.Find("Container Fame Reward").Find("Label Fame Reward").GetComponent<UILabel>();

        Transform delivery = base.transform.Find("Content Performance Rewards").Find("Content").Find("Block Reward Delivery");
        this.deliveryTimeLabel = delivery.Find("Label Time Delivery").GetComponent<UILabel>();
        this.deliveryCheckBlock = delivery.Find("Icon Checklist").gameObject;

        // Only this tween's onFinished list is used, as the hook where the setters attach the
        // close callback.
        this.closePopupTween = base.transform.Find("Content Performance Rewards").Find("Button Accept").GetComponent<UIPlayTween>();

        // The particle prefab is parented to this popup, so it is created once per Awake and goes
        // away with the popup.
        UtilGeneral.ShowPrefabParticle3D("00 Prefab/Vfx_Particles/Vfx_popupreward_particle", base.transform);
    }

    /// <summary>
    /// Shows the real result: counts, rating and check marks from matchResult, and delivery time
    /// from data. rewardDelivered only toggles the delivery check icon.
    /// </summary>
    public void setData (MatchData data, MatchResult matchResult, bool rewardDelivered, EventDelegate.Callback onClose)
    {
        this.perfGoalLabel.text = UtilTextFormat.FormatNumber((long)matchResult.goalCount);
        this.perfAssistLabel.text = UtilTextFormat.FormatNumber((long)matchResult.assistCount);
        this.perfTackleLabel.text = UtilTextFormat.FormatNumber((long)matchResult.tackleCount);
        this.perfSaveLabel.text = UtilTextFormat.FormatNumber((long)matchResult.saveCount);
        // The rating is the one value given the "n1" format string; the integer counts use the
        // default number formatting.
        this.perfRatingLabel.text = UtilTextFormat.FormatNumber(matchResult.rating, "n1");
        // Both gradient stops are picked from the rating together with data, so the label's tint
        // follows the score.
        this.perfRatingLabel.gradientTop = UtilMatch.GetRatingColorGrTop(matchResult.rating, data);
        this.perfRatingLabel.gradientBottom = UtilMatch.GetRatingColorGrBtm(matchResult.rating, data);
        // A true flag shows the filled check sprite and false shows the empty one; the sprite
        // names must match the atlas exactly as written.
        this.perfCSheetSprite.spriteName = ((!matchResult.cleanSheet) ? "general_icon_checklist_empty" : "general_icon_cheklist_true_01");
        this.perfMomSprite.spriteName = ((!matchResult.mom) ? "general_icon_checklist_empty" : "general_icon_cheklist_true_01");

        this.cashGoalLabel.text = UtilTextFormat.FormatNumber((long)matchResult.cashGoal);
        this.cashAssistLabel.text = UtilTextFormat.FormatNumber((long)matchResult.cashAssist);
        this.cashTackleLabel.text = UtilTextFormat.FormatNumber((long)matchResult.cashTackle);
        this.cashSaveLabel.text = UtilTextFormat.FormatNumber((long)matchResult.cashSave);
        this.cashRatingLabel.text = UtilTextFormat.FormatNumber((long)matchResult.cashRating);
        this.cashCSheetLabel.text = UtilTextFormat.FormatNumber((long)matchResult.cashCSheet);
        this.cashMomLabel.text = UtilTextFormat.FormatNumber((long)matchResult.cashMom);
        // The cash total is read from matchResult.cashTotal rather than summed from the seven
        // category values above.
        this.cashRewardLabel.text = UtilTextFormat.FormatNumber((long)matchResult.cashTotal);

        this.expRewardLabel.text = UtilTextFormat.FormatNumber((long)matchResult.expTotal);
        this.fameRewardLabel.text = UtilTextFormat.FormatNumber((long)matchResult.fameTotal);

        this.deliveryTimeLabel.text = UtilTime.GetFormattedLocalTime(data.rewardTime, UtilTime.TimeFormat.TIMESTAMP_FULL);
        // The check icon appears only when rewardDelivered is true, next to the formatted local
        // delivery time.
        this.deliveryCheckBlock.SetActive(rewardDelivered);

        // The callback runs when the Accept button's tween finishes, after the close animation,
        // not at the moment of the click.
        EventDelegate.Add(this.closePopupTween.onFinished, onClose);
    }

    /// <summary>
    /// Intro variant: the performance block comes from matchResult, but the cash, total and
    /// delivery sections get fixed content instead of result values.
    /// </summary>
    public void setDataIntro (MatchData data, MatchResult matchResult, EventDelegate.Callback onClose)
    {
        this.perfGoalLabel.text = UtilTextFormat.FormatNumber((long)matchResult.goalCount);
        this.perfAssistLabel.text = UtilTextFormat.FormatNumber((long)matchResult.assistCount);
        this.perfTackleLabel.text = UtilTextFormat.FormatNumber((long)matchResult.tackleCount);
        this.perfSaveLabel.text = UtilTextFormat.FormatNumber((long)matchResult.saveCount);
        this.perfRatingLabel.text = UtilTextFormat.FormatNumber(matchResult.rating, "n1");
        this.perfRatingLabel.gradientTop = UtilMatch.GetRatingColorGrTop(matchResult.rating, data);
        this.perfRatingLabel.gradientBottom = UtilMatch.GetRatingColorGrBtm(matchResult.rating, data);
        this.perfCSheetSprite.spriteName = ((!matchResult.cleanSheet) ? "general_icon_checklist_empty" : "general_icon_cheklist_true_01");
        // Man of the match is always shown as checked here, whatever matchResult.mom holds.
        this.perfMomSprite.spriteName = "general_icon_cheklist_true_01";

        // Every per-category cash row shows the localized "None" text instead of an amount.
        this.cashGoalLabel.text = Localization.Get("0000 General - None");
        this.cashAssistLabel.text = Localization.Get("0000 General - None");
        this.cashTackleLabel.text = Localization.Get("0000 General - None");
        this.cashSaveLabel.text = Localization.Get("0000 General - None");
        this.cashRatingLabel.text = Localization.Get("0000 General - None");
        this.cashCSheetLabel.text = Localization.Get("0000 General - None");
        this.cashMomLabel.text = Localization.Get("0000 General - None");

        // The three totals are literal strings and do not come from matchResult.
        this.cashRewardLabel.text = "10";

        this.expRewardLabel.text = "20";
        this.fameRewardLabel.text = "1";

        this.deliveryTimeLabel.text = Localization.Get("0000 General - None");
        // The delivery check icon is always visible in this path, while the time label reads
        // "None".
        this.deliveryCheckBlock.SetActive(true);

        EventDelegate.Add(this.closePopupTween.onFinished, onClose);
    }
}

/*
 * Drives the side job list: it lays out one SidejobContent card per configured job, ticks the
 * cards with the current timestamp, and runs the flow that starts a job. A click calls
 * confirmSidejob, which checks the costs against the player's resources and opens a confirmation
 * popup. Accepting calls doSideJob, which sends the request and deducts the costs. The reply in
 * onSideJobComplete adds the new active job and rebinds the cards, so the chosen card switches to
 * its ongoing state. selectedCode carries the chosen job between these steps.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class SidejobMenuMain : MonoBehaviour
{
    public SidejobScreen screen;

    public UIScrollView scrollView;
    public UIWidget container;

    /// <summary>
    /// Must hold at least one entry, because refresh clones contentList[0] as the template for
    /// extra cards.
    /// </summary>
    public List<SidejobContent> contentList;

    private BaseSystemConfig.ActivitySidejobs confSidejob;
    
    private string selectedCode;

    private int lastTick = 0;



    void Awake()
    {
        confSidejob = SystemConfig.GetInstance().config.confActivity.sidejobs;
    }

    void Update()
    {
        int nowTS = UtilTime.GetCurrentTimestamp();
        // The work runs once per change of the integer timestamp rather than every frame.
        if (lastTick != nowTS)
        {
            lastTick = nowTS;
        
            foreach (SidejobContent content in contentList)
            {
                content.updateTime(nowTS);
            }

            // refresh is passed as the callback for finished jobs.
            PopupSidejob.HandleCompletedSidejob(refresh);
        }

    }

    void OnEnable()
    {
        refresh();
    }

    /// <summary>
    /// Creates missing cards, then places and binds one card per configured job in a two-column
    /// grid and disables any extras.
    /// </summary>
    void refresh()
    {
        int confAmount = confSidejob.sideJobList.Count;
        int i;

        for (i = contentList.Count - 1; i < confAmount; ++i)
        {
            SidejobContent newContent = UtilGeneral.ShowPrefab(contentList[0].gameObject, container.transform)
                .GetComponent<SidejobContent>();
            contentList.Add(newContent);
        }

        for (i = 0; i < confAmount; ++i)
        {
            contentList[i].gameObject.SetActive(true);
            // Columns are 442 apart and rows 190 down; index 3 lands at (442, -190).
            contentList[i].transform.localPosition = new Vector3(442 * (i % 2), -190*(i/2), 0);
            contentList[i].setSidejob(confSidejob, confSidejob.sideJobList[i]);
        }
        for (; i < contentList.Count; ++i)
        {
            contentList[i].gameObject.SetActive(false);
        }

        // The height covers confAmount / 2 + 1 rows with a floor of 434; 5 jobs give 190 × 3 =
        // 570.
        container.height = Mathf.Max(434, 190 * (confAmount / 2 + 1));
        scrollView.ResetPosition();
    }

    /// <summary>
    /// Rebinds the cards without layout or scroll reset, relying on refresh to have created enough
    /// cards.
    /// </summary>
    void quickRefresh()
    {
        int confAmount = confSidejob.sideJobList.Count;
        for (int i = 0; i < confAmount; ++i)
        {
            contentList[i].setSidejob(confSidejob, confSidejob.sideJobList[i]);
        }
    }

    /// <summary>
    /// The clicked button must sit on the same object as its SidejobContent, which supplies the job
    /// code. The first cost the player cannot cover opens the not-enough popup and stops; the
    /// confirmation is shown only if every cost passes.
    /// </summary>
    public void confirmSidejob()
    {
        selectedCode = UIButton.current.GetComponent<SidejobContent>().code;

        BaseSystemConfig.SideJobData sidejobData = getSidejobData(selectedCode);

        UserSelf userSelf = UserSelf.GetInstance();

        foreach (KeyValuePair<string, int> pair in sidejobData.cost)
        {
            switch (pair.Key)
            {
            case "energy":
                if (userSelf.energy < pair.Value)
                {
                    GeneralPopupCostNotEnough popup = UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Cost Not Enough")
                        .GetComponent<GeneralPopupCostNotEnough>();
                    popup.setDataGeneral(GeneralPopupCostNotEnough.CostType.Energy, pair.Value, userSelf.energy);
                    return;
                }
                break;
            case "cash":
                if (userSelf.cash < pair.Value)
                {
                    GeneralPopupCostNotEnough popup = UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Cost Not Enough")
                        .GetComponent<GeneralPopupCostNotEnough>();
                    popup.setDataGeneral(GeneralPopupCostNotEnough.CostType.Cash, pair.Value, userSelf.cash);
                    return;
                }
                break;
            case "condition":
                if (userSelf.condition < pair.Value)
                {
                    GeneralPopupCostNotEnough popup = UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Cost Not Enough")
                        .GetComponent<GeneralPopupCostNotEnough>();
                    popup.setDataGeneral(GeneralPopupCostNotEnough.CostType.Condition, pair.Value, userSelf.condition);
                    return;
                }
                break;
            }
        }

        GeneralPopupConfirmation popupConfirmation = UtilGeneral.ShowPrefab(
            "00 Prefab/Popups/Popup Confirmation").GetComponent<GeneralPopupConfirmation>();
        popupConfirmation.activateLayoutAcceptCancel(
            Localization.Get("0000 Confirmation - Title"),
            Localization.Get("1501 Popup Confirmation - Label Info"),
            doSideJob, null);
        popupConfirmation.setLayoutAcceptCancelBtnText(
            Localization.Get("0000 Confirmation - Yes"), 
            Localization.Get("0000 Confirmation - Cancel"));
    }

    public void doSideJob()
    {
        // Costs are deducted locally right after sending the request, without waiting for the
        // reply.
        SideJobsRequestHandler.StartDoJob(selectedCode, onSideJobComplete);

        UserSelf userSelf = UserSelf.GetInstance();
        BaseSystemConfig.SideJobData sidejobData = getSidejobData(selectedCode);

        foreach (KeyValuePair<string, int> pair in sidejobData.cost)
        {
            switch (pair.Key)
            {
            case "cash":
                userSelf.modifyCash(-pair.Value);
                break;
            case "energy":
                userSelf.modifyEnergy(-pair.Value);
                break;
            case "condition":
                userSelf.modifyCondition(-pair.Value);
                break;
            }
        }
    }

    void onSideJobComplete(string type, JObject data)
    {
        // Adding the job here lets getOngoingJob find it, so quickRefresh moves that card into its
        // ongoing state.
        UserSelf.GetInstance().activejobs.Add(data["newJobData"].ToObject<BaseUserSelf.QuestActiveJob>());

        screen.footer.updateFooter();

        quickRefresh();
    }

    /// <summary>
    /// Returns null when no configured job has this code.
    /// </summary>
    BaseSystemConfig.SideJobData getSidejobData(string code)
    {
        foreach (BaseSystemConfig.SideJobData data in confSidejob.sideJobList)
        {
            if (data.code.Equals(code))
            {
                return data;
            }
        }

        return null;
    }
}

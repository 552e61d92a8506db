/*
 * Start reads the training config once, copies its training and workload keys into lists in the
 * dictionaries' enumeration order, and shows one button per key while hiding the spare buttons.
 * The selection is kept only as the two key strings, and doTrain looks them up again in the config
 * on each press. doTrain stops with the cost popup at the first shortfall, checking training
 * points, then gold or energy. Otherwise it changes stats, training data and currencies on
 * UserSelf and sends the request, and refresh then redraws the labels from UserSelf.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * Root of the training screen: the player picks one of the system's trainings and a work load, and
 * the footer's action trains: the training's stats rise by its value and the load's bonus (up to the
 * stat limit), its cost is paid (energy, gold for a premium one) with the load's condition, the
 * training's progress and expiry move on, and DoTrainStats sends the same to the server.
 */
public class TrainingScreen : MonoBehaviour
{
	public GeneralFooter footer;

	public UIButton[] trainButtons;
	public UILabel[] trainNameLabels;
	public UIButton[] loadButtons;
	public UILabel[] loadNameLabels;

	public UILabel[] statLabels;
	public UILabel progressLabel;

	private BaseSystemConfig.ActivityTraining confTraining;
	private List<string> trainTypes;
	private List<string> loadTypes;

	private string trainType;
	private string workload;

	void Start()
	{
		confTraining = SystemConfig.GetInstance().config.confActivity.training;
		trainTypes = new List<string>(confTraining.trainlist.Keys);
		loadTypes = new List<string>(confTraining.workload.Keys);
		// Both config lists need at least one entry; the first key of each stays selected until a
		// button is clicked.
		trainType = trainTypes[0];
		workload = loadTypes[0];

		for (int i = 0; i < trainButtons.Length; i++)
		{
			trainButtons[i].gameObject.SetActive(i < trainTypes.Count);
			if (i >= trainTypes.Count) continue;
			EventDelegate.Set(trainButtons[i].onClick, selectTraining);
			trainNameLabels[i].text = Localization.Get(string.Format(ConstLocalization.TRAINING_NAME, trainTypes[i]));
		}
		for (int i = 0; i < loadButtons.Length; i++)
		{
			loadButtons[i].gameObject.SetActive(i < loadTypes.Count);
			if (i >= loadTypes.Count) continue;
			EventDelegate.Set(loadButtons[i].onClick, selectWorkload);
			loadNameLabels[i].text = Localization.Get(string.Format(ConstLocalization.TRAINING_LOAD_NAME, loadTypes[i]));
		}

		footer.setActionEvent(doTrain);
		footer.showAction();
		refresh();
	}

	public void selectTraining()
	{
		// The clicked button's index is also its key's index, because Start wired only the buttons
		// below the key count.
		trainType = trainTypes[System.Array.IndexOf(trainButtons, UIButton.current)];
	}

	public void selectWorkload()
	{
		workload = loadTypes[System.Array.IndexOf(loadButtons, UIButton.current)];
	}

	public void doTrain()
	{
		UserSelf user = UserSelf.GetInstance();
		BaseSystemConfig.TrainingData train = confTraining.trainlist[trainType];
		BaseSystemConfig.TrainingWorkload load = confTraining.workload[workload];
		int now = UtilTime.GetCurrentTimestamp();
		BaseUser.UserTraining training = user.getTrainingData(now);

		// Every training uses one point, so once progress has reached the player's points none is
		// left.
		if (training.trainProgress >= user.trainPoints)
		{
			showCostNotEnough(GeneralPopupCostNotEnough.CostType.TrainingPoint, 1, 0);
			return;
		}
		if (train.premium && user.gold < train.cost)
		{
			showCostNotEnough(GeneralPopupCostNotEnough.CostType.Gold, train.cost, user.gold);
			return;
		}
		if (!train.premium && user.energy < train.cost)
		{
			showCostNotEnough(GeneralPopupCostNotEnough.CostType.Energy, train.cost, user.energy);
			return;
		}

		BaseStats stats = user.getBaseStats(now);
		int limit = user.getBaseStatsLimit();
		for (int i = 0; i < train.stat.Length; i++)
		{
			// A load with fewer bonuses than the training has stats reuses its last bonus: value
			// 10 and load bonuses {5,2} over three stats give 15, 12 and 12, and a stat at 95 with
			// limit 100 then ends at 100.
			int inc = train.value + load.stat[Mathf.Min(i, load.stat.Length - 1)];
			stats[train.stat[i]] = Mathf.Min(limit, stats[train.stat[i]] + inc);
		}
		user.baseStats = stats;

		training.trainProgress++;
		training.trainCount++;
		training.trainLast = now;
		// Extends from the later of the old expiry and now: expiry 1000, now 1200 and extend 300
		// give 1500, while expiry 1500 gives 1800.
		training.trainExpire = Mathf.Max(training.trainExpire, now) + load.extend;
		user.training = training;

		if (train.premium) user.modifyGold(-train.cost);
		else user.modifyEnergy(-train.cost);
		user.modifyCondition(-load.cond);

		ProfileRequestHandler.DoTrainStats(trainType, workload, new int[0], train.stat[0], train.premium);
		refresh();
	}

	private void showCostNotEnough(GeneralPopupCostNotEnough.CostType costType, int cost, int owned)
	{
		GeneralPopupCostNotEnough popup = UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Cost Not Enough")
			.GetComponent<GeneralPopupCostNotEnough>();
		popup.setDataGeneral(costType, cost, owned);
	}

	private void refresh()
	{
		UserSelf user = UserSelf.GetInstance();
		BaseStats stats = user.getBaseStats();
		for (int i = 0; i < BaseStats.StatString.Length; i++)
		{
			statLabels[i].text = UtilTextFormat.FormatNumber(stats[BaseStats.StatString[i]]);
		}
		// Trainings left are the points minus the progress.
		progressLabel.text = UtilTextFormat.FormatNumber(user.trainPoints - user.getTrainingData().trainProgress);
	}
}

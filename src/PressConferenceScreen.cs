/*
 * Press conference of the club's next match (PressConferenceGetter.matchID). Shows how many
 * players of each club answered and the latest answer, and lets the player take a question and
 * answer it: once per config interval, until the conference closes at the match's timestamp. The
 * question drawn for the player is kept (static) until it is answered; a successful answer may
 * raise the player's spirit, as the server says.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

public class PressConferenceScreen : MonoBehaviour
{
	/// <summary>
	/// Empty means no question has been drawn yet. Because it is static, it outlives this screen,
	/// so leaving and coming back shows the same question until a successful answer clears it;
	/// Reset also clears it.
	/// </summary>
	private static string QuestionCode = string.Empty;

	public UtilUITextureSwitcher logoClubHome;
	public UtilUITextureSwitcher logoClubAway;
	public UILabel labelAnswersHome;
	public UILabel labelAnswersAway;
	public UILabel labelLatestName;
	public UILabel labelLatestAnswer;

	public UIButton buttonTakeQuestion;
	public UILabel labelButtonUp;
	public UILabel labelButtonBottom;

	public GameObject popupQuestion;
	public UILabel labelQuestion;
	public UIInput inputAnswer;
	public UIButton buttonSubmit;
	public UILabel labelInfo;

	private PressConferenceGetter getter;
	private BaseSystemConfig.ConfigPressConference conf;
	/// <summary>
	/// The last whole-second timestamp for which the button was redrawn. It starts at 0, so the
	/// first Update always redraws.
	/// </summary>
	private int lastTick;

	public static void Reset()
	{
		QuestionCode = string.Empty;
	}

	void Start()
	{
		getter = PressConferenceGetter.GetInstance();
		conf = SystemConfig.GetInstance().config.confPressConference;

		popupQuestion.SetActive(false);
		inputAnswer.characterLimit = conf.max_characters;
		labelInfo.text = Localization.Get(ConstLocalization.PRESSCONF_INFO_TAP_ANSWER);
		EventDelegate.Set(buttonTakeQuestion.onClick, takeQuestion);
		EventDelegate.Set(buttonSubmit.onClick, submitAnswer);

		// The cached data is drawn at once. updatePressConferenceData then calls refresh again
		// when fresh data comes back, so the screen is drawn twice.
		refresh();
		getter.updatePressConferenceData(refresh);
	}

	void Update()
	{
		int currTime = UtilTime.GetCurrentTimestamp();
		// The button is redrawn only when the second changes. The cooldown countdown still ticks
		// each second, but the labels are not rebuilt every frame.
		if (currTime != lastTick)
		{
			lastTick = currTime;
			refreshButton(currTime);
		}
	}

	private void refresh()
	{
		BaseCompetitionData.PressConference pressConf = getter.dataPressConf;
		logoClubHome.loadTexture("logo_" + pressConf.club_home);
		logoClubAway.loadTexture("logo_" + pressConf.club_away);

		int homeCount = 0;
		int awayCount = 0;
		BaseCompetitionData.PressConference.AnswerData latest = null;
		if (pressConf.answers != null)
		{
			foreach (BaseCompetitionData.PressConference.AnswerData answer in pressConf.answers)
			{
				// Any side other than "HOME" counts as away.
				if (answer.side == "HOME") homeCount++; else awayCount++;
				// The comparison is strict, so when two answers share a time, the one earlier in
				// the list stays as latest.
				if (latest == null || answer.time > latest.time) latest = answer;
			}
		}

		labelAnswersHome.text = UtilTextFormat.FormatNumber(homeCount);
		labelAnswersAway.text = UtilTextFormat.FormatNumber(awayCount);
		if (latest != null)
		{
			labelLatestName.text = latest.name_last;
			labelLatestAnswer.text = latest.answer;
		}
		else
		{
			labelLatestName.text = string.Empty;
			labelLatestAnswer.text = Localization.Get(ConstLocalization.PRESSCONF_PLACEHOLDER_NO_LATEST);
		}

		refreshButton(UtilTime.GetCurrentTimestamp());
	}

	private void refreshButton(int currTime)
	{
		BaseCompetitionData.PressConference pressConf = getter.dataPressConf;
		// For example, an own answer at 1000 with an interval of 3600 gives 4600, so at 4000 the
		// label shows 600 seconds left. With no own answer this is just conf.interval.
		int cooldownEnd = getLastAnswerTime() + conf.interval;

		// Closed is checked before cooldown. It applies when there is no match id, when the cached
		// data belongs to another match, or when the conference timestamp has been reached.
		if (string.IsNullOrEmpty(getter.matchID) || pressConf.match_id != getter.matchID || pressConf.timestamp <= currTime)
		{
			buttonTakeQuestion.isEnabled = false;
			labelButtonUp.text = Localization.Get(ConstLocalization.PRESSCONF_BUTTON_TAKE_QUESTION_CLOSED);
			labelButtonBottom.text = string.Empty;
		}
		else if (cooldownEnd > currTime)
		{
			buttonTakeQuestion.isEnabled = false;
			labelButtonUp.text = Localization.Get(ConstLocalization.PRESSCONF_BUTTON_TAKE_QUESTION_COOLDOWN_UP);
			labelButtonBottom.text = string.Format(Localization.Get(ConstLocalization.PRESSCONF_BUTTON_TAKE_QUESTION_COOLDOWN_BOTTOM),
				UtilTime.GetFormattedTimeLeft(cooldownEnd - currTime, UtilTime.TimeFormat.TIMELEFT));
		}
		else
		{
			buttonTakeQuestion.isEnabled = true;
			labelButtonUp.text = Localization.Get(ConstLocalization.PRESSCONF_BUTTON_TAKE_QUESTION_UP);
			labelButtonBottom.text = Localization.Get(ConstLocalization.PRESSCONF_BUTTON_TAKE_QUESTION_BOTTOM);
		}
	}

	// time of the player's own latest answer, 0 when none
	private int getLastAnswerTime()
	{
		int last = 0;
		string userID = UserSelf.GetInstance().userID;
		BaseCompetitionData.PressConference pressConf = getter.dataPressConf;
		if (pressConf.answers != null)
		{
			foreach (BaseCompetitionData.PressConference.AnswerData answer in pressConf.answers)
			{
				if (answer.user_id == userID && answer.time > last) last = answer.time;
			}
		}
		return last;
	}

	// questions are the localization keys prefix_question + 1, 2, ...
	private void takeQuestion()
	{
		if (string.IsNullOrEmpty(QuestionCode))
		{
			int count = 0;
			// Counting stops at the first missing key. For example, if keys 1 to 5 exist and 6
			// does not, count is 5, and Random.Range with its exclusive upper bound 6 draws 1 to
			// 5. With no keys at all, Mathf.Max makes it draw 1.
			while (Localization.Exists(conf.prefix_question + (count + 1)))
			{
				count++;
			}
			QuestionCode = conf.prefix_question + Random.Range(1, Mathf.Max(count, 1) + 1);
		}

		labelQuestion.text = Localization.Get(QuestionCode);
		inputAnswer.value = string.Empty;
		popupQuestion.SetActive(true);
	}

	private void submitAnswer()
	{
		// An empty answer is ignored and the popup stays open.
		if (string.IsNullOrEmpty(inputAnswer.value))
		{
			return;
		}
		// The button stays disabled until the server answers, so the same answer can't be sent
		// twice.
		buttonSubmit.isEnabled = false;
		CompetitionRequestHandler.SubmitInterviewAnswer(getter.matchID, QuestionCode, inputAnswer.value, onAnswerSubmitted);
	}

	private void onAnswerSubmitted(string type, JObject data)
	{
		// It is re-enabled on both paths. On an error the question and popup are kept so the
		// player can retry.
		buttonSubmit.isEnabled = true;
		if (data["error"] != null)
		{
			return;
		}

		// The server's interview data replaces the cached data, so counts, the latest answer and
		// the cooldown include the new answer.
		getter.syncDataPressConference(data["interviewdata"]);
		int spirit = (int)data["spiritincr"];
		UserSelf.GetInstance().modifySpirit(spirit);

		// The question is cleared only after success, so the next take draws a new one.
		QuestionCode = string.Empty;
		popupQuestion.SetActive(false);

		string info = spirit > 0
			? string.Format(Localization.Get(ConstLocalization.PRESSCONF_POPUP_INFO_GAIN_SPIRIT), spirit)
			: Localization.Get(ConstLocalization.PRESSCONF_POPUP_INFO_NO_SPIRIT);
		GeneralPopup.ShowErrorPopup(Localization.Get(ConstLocalization.CONFIRM_TITLE), info, Localization.Get(ConstLocalization.CONFIRM_OK));

		// This redraws the counts and puts the button into cooldown from the new answer.
		refresh();
	}
}

/*
 * Runs one turn-based challenge match between the player and an opponent by playing numbered
 * animation sequences held by dataHolder through a phase state machine. setData supplies both
 * sides and the random source before the component is enabled. OnEnable builds the screen and
 * plays sequence 0, and each finished sequence calls onAnimationFinished, which uses
 * lastSequenceIndex to pick the next phase: prepare the turn, play opponent skills, wait for
 * player input, play action sequences 3 to 5, then start a new turn (6) or the ending (7).
 * BaseChallengeSimulator helpers apply the game rules by changing the shared VSData and the
 * current ActionData; this class orders those calls and shows their results in labels, sprites and
 * stamina bars. skipAuto instead resolves every remaining turn without animation and finishes
 * through the skip callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using WellFired;

public class ChallengeMenuMatch : MonoBehaviour
{
	#region SERIALIZED FIELD

	/// <summary>
	/// Clip played on both models to return them to rest after a skill sequence.
	/// </summary>
	private const string IDLE_ANIM = "Player_Idle_3";

	/// <summary>
	/// enableObject entries are shown and disableObject entries hidden while this screen is
	/// enabled; OnDisable reverses both.
	/// </summary>
	public GameObject[] disableObject;
	public GameObject[] enableObject;
	public UIPlayAnimation hideActionAnim;
	/// <summary>
	/// Holds the phase sequences by index, the skill sequences by skill index, the clip lists by
	/// action index, and the stamina bar controls.
	/// </summary>
	public ChallengeMenuMatchData dataHolder;

	public Transform playerActionAnchor;
	public Transform opponentActionAnchor;
	public Transform playerHitAnchor;
	public Transform opponentHitAnchor;

	/// <summary>
	/// startChallenge fills only the first 3 action entries and the first 6 skill entries, so each
	/// list needs at least that many.
	/// </summary>
	public List<ChallengeItemAction> actionButtonList;
	public List<ChallengeItemSkill> skillButtonList;

	public List<ChallengeItemAction> oppActionList;
	public List<ChallengeItemSkill> oppSkillList;

	public ChallengeItemClash selfActionClash;
	public ChallengeItemClash oppActionClash;

	public UtilUseqAnimSelector playerSelector;
	public UtilUseqAnimSelector playerBallSelector;
	public UtilUseqAnimSelector opponentSelector;
	public UtilUseqAnimSelector opponentBallSelector;
	public UtilUseqAnimSelector actionBattleSelector;

	[Header("Player Description")]
	public UILabel playerNameLabel;
	public UILabel playerLvlGenLabel;
	public UILabel playerStaminaLabel;

	[Header("Opponent Description")]
	public UILabel opponentNameLabel;
	public UILabel opponentLvlGenLabel;
	public UILabel opponentStaminaLabel;

	[Header("Action & Battle Description")]
	public UILabel challengeTypeLabel;
	public GameObject turnLeftBlock;
	public UILabel turnLeftLabel;
	public UILabel playerCostLabel;
	public UILabel opponentCostLabel;
	/// <summary>
	/// Indexed by position in WEAKNESS_CODE; prepareAction shows one entry per side by toggling
	/// each label's great-grandparent object.
	/// </summary>
	public UILabel[] playerDamageLabel;
	public UILabel[] opponentDamageLabel;

	/// <summary>
	/// Index 0 is the panel background, 1 to 3 take the base color, 2 shows the cost/up/down marker
	/// and 3 the skill icon, so each array needs four entries.
	/// </summary>
	public UISprite[] playerSkillSprites;
	public UILabel playerSkillLabel;
	public UISprite[] opponentSkillSprites;
	public UILabel opponentSkillLabel;

	[Header("Popup")]
	public GameObject popupContainer;
	public GeneralPopupSideProgress popupSkipAuto;
	public UIPlayTween popupChallengeInfo;

	[Header("Model")]
	public MannequinModel playerModel;
	public MannequinModel opponentModel;

	[Header("ADDED")]
	public UILabel turnNumberLabel;
	public UILabel oppProfileNameLabel;

	public GameObject endNoTurnBlock;

	#endregion

	#region DATA

	/// <summary>
	/// Supplied by setOnChallengeEnd and invoked directly, so they must be set before the match
	/// ends or is skipped.
	/// </summary>
	private EventDelegate.Callback onChallengeEndStart;
	private EventDelegate.Callback onChallengeEndComplete;
	private EventDelegate.Callback onChallengeSkipAuto;

	private string challengeType;
	private FSRandom randomizer;
	/// <summary>
	/// Each side's live state; the simulator helpers change these in place every turn, and the
	/// labels and bars read from them.
	/// </summary>
	private BaseChallengeSimulator.VSData chVsData;
	private BaseChallengeSimulator.VSData opVsData;

	private BaseSystemConfig.ActivityChallenge confChallenge;
	private BaseSystemConfig.ChallengeCategories confCategory;
	private UtilColor color;

	/// <summary>
	/// The current turn's record, added to turnActions when it is created; it is null before the
	/// first turn, and prepareNewTurn uses that to skip the reset on turn one.
	/// </summary>
	private BaseChallengeSimulator.ActionData actionData;
	private List<BaseChallengeSimulator.ActionData> turnActions;

	/// <summary>
	/// Incremented only inside isEnd, once per resolved turn.
	/// </summary>
	private int elapsedTurns;
	/// <summary>
	/// Position of the next entry in opVsData.turnUsedSkills to play this turn.
	/// </summary>
	private int skillOpponentIndex;

	/// <summary>
	/// Side of the last skill sequence; onSkillFinished and showRecoverAnimation branch on it.
	/// </summary>
	private bool skillSelf;
	/// <summary>
	/// Filled by reference in Helper_ApplySkill and read by prepareSkillAnimation and
	/// showRecoverAnimation, so each skill must be applied before its sequence starts.
	/// </summary>
	private string extraSkillType;
	private int extraSkillValue;

	/// <summary>
	/// Set only by playSequence and not by skill sequences, so it still reads 1 after an opponent
	/// skill and 2 after a player skill.
	/// </summary>
	private int lastSequenceIndex;
	/// <summary>
	/// loadComplete is set from outside through setLoadComplete; allComplete makes the completion
	/// callback fire only once.
	/// </summary>
	private bool loadComplete;
	private bool allComplete;

	#endregion

	#region METHOD : UNITY

	void OnEnable()
	{
		foreach(GameObject obj in enableObject)
		{
			obj.SetActive(true);
		}
		foreach(GameObject obj in disableObject)
		{
			obj.SetActive(false);
		}

		hideActionAnim.Play(true, false);

		// Registered before startChallenge so the end of sequence 0 already reaches the state
		// machine.
		dataHolder.setOnFinished(onAnimationFinished);
		dataHolder.setOnSkillFinished(onSkillFinished);
		// Reads chVsData, opVsData and challengeType, so setData must have run before the
		// component is enabled.
		startChallenge();
	}

	void OnDisable()
	{
		foreach(GameObject obj in enableObject)
		{
			obj.SetActive(false);
		}
		foreach(GameObject obj in disableObject)
		{
			obj.SetActive(true);
		}
	}

	#endregion

	#region METHOD : PUBLIC

	public List<BaseChallengeSimulator.ActionData> getTurnActions()
	{
		return turnActions;
	}

	public BaseChallengeSimulator.VSData getOppVSData()
	{
		return opVsData;
	}

	public string getChallengeType()
	{
		return challengeType;
	}

	public void setOnChallengeEnd(
		EventDelegate.Callback callbackStart, 
		EventDelegate.Callback callbackComplete, 
		EventDelegate.Callback callbackSkip)
	{
		onChallengeEndStart = callbackStart;
		onChallengeEndComplete = callbackComplete;
		onChallengeSkipAuto = callbackSkip;
	}

	public void setData(string type, FSRandom rand, BaseChallengeSimulator.VSData self, BaseChallengeSimulator.VSData opponent)
	{
		challengeType = type;
		randomizer    = rand;
		chVsData      = self;
		opVsData      = opponent;
	}

	/// <summary>
	/// Resolves the match to its end in a single call, with the challenger's skills and actions
	/// picked automatically, then calls the skip callback. The first pass reuses the turn already
	/// set up by prepareNewTurn. Later passes repeat that setup and apply the opponent's chosen
	/// skills at once. isEnd is the loop test, so every pass is counted: with limitTurns 10 and
	/// elapsedTurns 3, at most 7 passes run.
	/// </summary>
	public void skipAuto()
	{
		bool firstTurn = true;

		do
		{
			// The current turn is already prepared, start a new one only afterwards
			if(!firstTurn)
			{
				BaseChallengeSimulator.Helper_ResetTurnBeginningData(opVsData, confChallenge);
				BaseChallengeSimulator.Helper_ResetTurnBeginningData(chVsData, confChallenge);

				actionData = new BaseChallengeSimulator.ActionData();
				turnActions.Add(actionData);

				BaseChallengeSimulator.Helper_ChooseOpponentUsedSkills(opVsData, chVsData, randomizer, actionData, confChallenge);

				foreach(BaseSystemEquipment.SkillData skill in opVsData.turnUsedSkills)
				{
					BaseChallengeSimulator.Helper_ApplySkill(opVsData, chVsData, randomizer, actionData, confChallenge, skill, ref extraSkillType, ref extraSkillValue);
				}
			}

			// Challenger skills are chosen and applied together, before either side's action is
			// chosen.
			BaseChallengeSimulator.HelperClient_ChooseApplyChallengerUsedSkills(chVsData, opVsData, randomizer, actionData, confChallenge);

			BaseChallengeSimulator.HelperClient_ChooseChallengerAction(chVsData, actionData, confChallenge);
			BaseChallengeSimulator.Helper_ChooseOpponentAction(opVsData, randomizer, actionData, confChallenge);
			// Weakness modifiers for both sides go in before either side's stamina and damage
			// costs, the same order prepareAction uses.
			BaseChallengeSimulator.Helper_ApplyActionWeaknessMod(opVsData, chVsData, confChallenge);
			BaseChallengeSimulator.Helper_ApplyActionWeaknessMod(chVsData, opVsData, confChallenge);
			BaseChallengeSimulator.Helper_ApplyStaminaAndDamageCosts(opVsData, chVsData);
			BaseChallengeSimulator.Helper_ApplyStaminaAndDamageCosts(chVsData, opVsData);

			firstTurn = false;
		}
		while(!isEnd());

		endChallengeSkip();
	}

	#endregion

	#region SEQUENCE

	/// <summary>
	/// Button handler for a player skill during the input phase. Input stays disabled until
	/// onSkillFinished turns it back on. The skill is recorded and then applied, so extraSkillType
	/// and extraSkillValue are current when playSkillSequence builds the panel. The sequence played
	/// is the one at the skill's position in SKILL_CODE.
	/// </summary>
	public void playerSkill()
	{
		UIButton.current.GetComponent<UIPlaySound>().Play();
		disableInterface();

		ChallengeItemSkill challengeSkill = UIButton.current.GetComponent<ChallengeItemSkill>();
		BaseSystemEquipment.SkillData skill = challengeSkill.getSkill();

		BaseChallengeSimulator.Helper_ChooseChallengerSkill(chVsData, actionData, skill);
		challengeSkill.refresh();

		BaseChallengeSimulator.Helper_ApplySkill(chVsData, opVsData, randomizer, actionData, confChallenge, skill, ref extraSkillType, ref extraSkillValue);

		int skillIndex = UtilGeneral.GetArrayIndex<string>(BaseChallengeSimulator.SKILL_CODE, skill.code);
		playSkillSequence(true, skillIndex);
	}

	/// <summary>
	/// Button handler for an action choice. It resolves the turn's whole action stage through the
	/// simulator, then sets every clip and label that sequences 3 to 5 need before starting
	/// sequence 3. Each side's clip is found by turning its turnActType into an action code through
	/// confCategory, then that code into a position in ACTION_CODE, so the dataHolder clip lists
	/// must follow ACTION_CODE order.
	/// </summary>
	public void prepareAction()
	{
		UIButton.current.GetComponent<UIPlaySound>().Play();
		disableInterface();

		ChallengeItemAction actionItem = UIButton.current.GetComponent<ChallengeItemAction>();
		string actionType = actionItem.getAction();

		// Update Self
		BaseChallengeSimulator.Helper_ChooseChallengerAction(chVsData, actionData, actionType);
		BaseChallengeSimulator.Helper_ChooseOpponentAction(opVsData, randomizer, actionData, confChallenge);
		BaseChallengeSimulator.Helper_ApplyActionWeaknessMod(opVsData, chVsData, confChallenge);
		BaseChallengeSimulator.Helper_ApplyActionWeaknessMod(chVsData, opVsData, confChallenge);
		BaseChallengeSimulator.Helper_ApplyStaminaAndDamageCosts(opVsData, chVsData);
		BaseChallengeSimulator.Helper_ApplyStaminaAndDamageCosts(chVsData, opVsData);

		// Animation(Self)
		var chaType = confCategory.actions[chVsData.turnActType].actCode;
		var chIndex = UtilGeneral.GetArrayIndex<string>(BaseChallengeSimulator.ACTION_CODE, chaType);

		playerSelector.animationClip = dataHolder.playerAnimList[chIndex];
		playerBallSelector.animationClip = dataHolder.playerBallAnimList[chIndex];

		// Animation(Opp)
		var oppType = confCategory.actions[opVsData.turnActType].actCode;

		var oppIndex = UtilGeneral.GetArrayIndex<string>(BaseChallengeSimulator.ACTION_CODE, oppType);

		opponentSelector.animationClip = dataHolder.opponentAnimList[oppIndex];
		opponentBallSelector.animationClip = dataHolder.opponentBallAnimList[oppIndex];

		// The clash clip is picked by the position of the player's strength code in WEAKNESS_CODE.
		int vsIndex = UtilGeneral.GetArrayIndex<string>(BaseChallengeSimulator.WEAKNESS_CODE, chVsData.turnActStrength);

		selfActionClash.setSkill(chVsData, confCategory);
		oppActionClash.setSkill(opVsData, confCategory);
		actionBattleSelector.animationClip = dataHolder.actionClashAnimList[vsIndex];

		// Labels
		playerCostLabel.text = string.Format(Localization.Get("0401 Challenge - Stamina Reduce"), chVsData.turnCostStamina[chVsData.turnActType]);
		playerCostLabel.color = color.colorSTDecrease;

		opponentCostLabel.text = string.Format(Localization.Get("0401 Challenge - Stamina Reduce"), opVsData.turnCostStamina[opVsData.turnActType]);
		opponentCostLabel.color = color.colorSTDecrease;

		// The player's damage row is chosen by the opponent's strength code and shows
		// opVsData.turnDamage; the opponent's row below mirrors this with the player's values.
		int playerDamageIndex = UtilGeneral.GetArrayIndex<string>(BaseChallengeSimulator.WEAKNESS_CODE, opVsData.turnActStrength);

		UILabel activePlayerLabel = playerDamageLabel[playerDamageIndex];
		foreach(UILabel label in playerDamageLabel)
		{
			if(label == activePlayerLabel)
			{
				label.text = UtilTextFormat.FormatNumber(opVsData.turnDamage);
				label.transform.parent.parent.parent.gameObject.SetActive(true);
			}
			else
			{
				label.transform.parent.parent.parent.gameObject.SetActive(false);
			}
		}

		int oppDamageIndex = UtilGeneral.GetArrayIndex<string>(BaseChallengeSimulator.WEAKNESS_CODE, chVsData.turnActStrength);

		UILabel activeOppLabel = opponentDamageLabel[oppDamageIndex];
		foreach(UILabel label in opponentDamageLabel)
		{
			if(label == activeOppLabel)
			{
				label.text = UtilTextFormat.FormatNumber(chVsData.turnDamage);
				label.transform.parent.parent.parent.gameObject.SetActive(true);
			}
			else
			{
				label.transform.parent.parent.parent.gameObject.SetActive(false);
			}
		}

		// Start
		playSequence(3);
	}

	public void setLoadComplete()
	{
		loadComplete = true;
	}

	#endregion

	#region METHOD

	/// <summary>
	/// Opens the skip popup and passes on the callback it runs when it completes.
	/// </summary>
	public void showPopupSkip(ActionRequest.RequestCallback onChallengeSkipComplete)
	{
		popupContainer.SetActive(true);
		popupSkipAuto.gameObject.SetActive(true);
		popupSkipAuto.showSidePopup(onChallengeSkipComplete);
	}

	public void showPopupInfo()
	{
		popupContainer.SetActive(true);
		popupChallengeInfo.Play(true);
	}

	public void hidePopup()
	{
		popupSkipAuto.gameObject.SetActive(false);
		popupChallengeInfo.gameObject.SetActive(false);
		popupContainer.SetActive(false);
	}

	/// <summary>
	/// If setLoadComplete has not run yet, switches the holder to its end loop and replays sequence
	/// 7, so the ending repeats. Once loading is complete, the next finish of sequence 7 lets
	/// endChallengeComplete proceed.
	/// </summary>
	public void endChallengeLoop()
	{
		if(!loadComplete)
		{
			dataHolder.loopEndSequence();
			dataHolder.animationSequence[7].Play();
		}
	}

	/// <summary>
	/// Moves the bar of the side that used the last skill from its stamina before the skill's gain
	/// to its current stamina, both as fractions of initial stamina. Example: initial 200, current
	/// 150 and extraSkillValue 30 give prev 120, so the bar goes from 0.6 to 0.75.
	/// </summary>
	public void showRecoverAnimation()
	{
		int curr;
		int init;

		if(skillSelf)
		{
			curr = chVsData.currStamina;
			init = chVsData.initialStamina;
		}
		else
		{
			curr = opVsData.currStamina;
			init = opVsData.initialStamina;
		}

		int prev = curr - extraSkillValue;

		float prevST = (float)prev / init;
		float currST = (float)curr / init;

		if(skillSelf)
		{
			dataHolder.modifyPlayerHP(prevST, currST);
		}
		else
		{
			dataHolder.modifyOpponentHP(prevST, currST);
		}
	}

	/// <summary>
	/// First bar step of the action stage: each bar moves from the turn's base rate to its rate
	/// after skills, and the labels show stamina after skills.
	/// </summary>
	public void showActionAnimation()
	{
		dataHolder.modifyPlayerHP(chVsData.turnSTRateBase, chVsData.turnSTRateSkill);
		dataHolder.modifyOpponentHP(opVsData.turnSTRateBase, opVsData.turnSTRateSkill);

		playerStaminaLabel.text = string.Format(
			Localization.Get("0401 Challenge - Stamina Value"), chVsData.turnStaminaSkill);
		opponentStaminaLabel.text = string.Format(
			Localization.Get("0401 Challenge - Stamina Value"), opVsData.turnStaminaSkill);
	}

	/// <summary>
	/// Second bar step: each bar goes from the after-skill rate, where showActionAnimation left it,
	/// to the after-damage rate.
	/// </summary>
	public void showHitAnimation()
	{
		dataHolder.modifyPlayerHP(chVsData.turnSTRateSkill, chVsData.turnSTRateDamage);
		dataHolder.modifyOpponentHP(opVsData.turnSTRateSkill, opVsData.turnSTRateDamage);

		playerStaminaLabel.text = string.Format(
			Localization.Get("0401 Challenge - Stamina Value"), chVsData.turnStaminaDamage);
		opponentStaminaLabel.text = string.Format(
			Localization.Get("0401 Challenge - Stamina Value"), opVsData.turnStaminaDamage);
	}

	/// <summary>
	/// State machine keyed on the last sequence started through playSequence. Each case either sets
	/// index to the next sequence or leaves it at -1 and waits. It waits for player input after 2,
	/// for onSkillFinished while opponent skills play in 1, and for the load guard after 7.
	/// </summary>
	private void onAnimationFinished(USSequencer sequence)
	{
		int index = -1;

		switch(lastSequenceIndex)
		{
			case 0:
			case 6: // on new turn
			{
				prepareNewTurn(); 
				index = 1;
				break;
			}

			case 1: // opponent's self-skills
			{
				// Each opponent skill plays as its own skill sequence and onSkillFinished
				// continues the chain; when none were chosen, sequence 2 starts here directly.
				if(opVsData.turnUsedSkills.Count > skillOpponentIndex) prepareOppSkill();
				else index = 2;

				break;
			}

			case 2:
			{
				enableInterface();

				// The help popup opens the first time the input phase is reached, until the
				// tutorial flag is saved.
				if(UserPersistence.GetInstance().tutorial.isChallengeHelpViewed() == false)
				{
					showPopupInfo();
					UserPersistence.GetInstance().tutorial.setChallengeViewed(true);
				}
				break;
			}

			case 3:
			{
				index = 4;
				break;
			}

			case 4:
			{
				index = 5;
				break;
			}

			case 5:
			{
				// isEnd increments elapsedTurns, so it is called exactly once per turn here; a
				// second call in the same turn would count the turn twice.
				if(isEnd())
				{
					endChallengeStart();

					// A win needs positive stamina strictly above the opponent's; equal stamina at
					// the turn limit, e.g. 40 to 40, plays the lose clip for the player.
					bool win = (chVsData.currStamina > 0 && chVsData.currStamina > opVsData.currStamina);
					if(win)
					{
						playerSelector.animationClip = dataHolder.challengeWinAnim;
						opponentSelector.animationClip = dataHolder.challengeLoseAnim;
					}
					else
					{
						playerSelector.animationClip = dataHolder.challengeLoseAnim;
						opponentSelector.animationClip = dataHolder.challengeWinAnim;
					}

					// Shown whenever the turn count has reached the limit, even if stamina also
					// ran out on that last turn.
					endNoTurnBlock.SetActive(elapsedTurns >= confChallenge.limitTurns);

					index = 7;
				}
				else
				{
					index = 6;
				}

				break;
			}

			case 7:
			{
				// Does nothing until setLoadComplete has run; endChallengeLoop keeps sequence 7
				// repeating until then.
				endChallengeComplete();
				break;
			}
		}

		if(index != -1) playSequence(index);
	}

	/// <summary>
	/// Runs after any skill sequence. After a player skill it returns control to the player. After
	/// an opponent skill it starts the next chosen skill one frame later, or moves to the input
	/// phase through sequence 2 when none remain.
	/// </summary>
	private void onSkillFinished(USSequencer sequence)
	{
		refreshActionSkill();

		if(skillSelf)
		{
			enableInterface();
			setIdleAnimation();
		}
		else
		{
			if(opVsData.turnUsedSkills.Count > skillOpponentIndex) delayedPrepareOppSkill();
			else 
			{
				playSequence(2);
				setIdleAnimation();
			}
		}
	}

	private void setIdleAnimation()
	{
		playerModel.charAnim.Play(IDLE_ANIM);
		opponentModel.charAnim.Play(IDLE_ANIM);
	}

	/// <summary>
	/// Resets per-match state, fills the static parts of the screen from the config and both
	/// VSData, then plays sequence 0. confCategory is the category whose code equals challengeType
	/// and stays null if none matches.
	/// </summary>
	private void startChallenge()
	{
		color = UtilColor.GetInstance();

		confChallenge = SystemConfig.GetInstance().config.confActivity.challenge;
		confCategory = null;

		foreach(BaseSystemConfig.ChallengeCategories cate in confChallenge.categories)
		{
			if(cate.code.Equals(challengeType))
			{
				confCategory = cate;
				break;
			}
		}

		actionData = null;
		turnActions = new List<BaseChallengeSimulator.ActionData>();

		loadComplete = false;
		allComplete = false;

		elapsedTurns = 0;

		playerNameLabel.text     = chVsData.name;
		playerLvlGenLabel.text   = chVsData.levelgen;
		opponentNameLabel.text   = opVsData.name;
		opponentLvlGenLabel.text = opVsData.levelgen;
		challengeTypeLabel.text  = Localization.Get(string.Format("0401 Type - Name {0}", challengeType));
		turnLeftBlock.SetActive(false);

		oppProfileNameLabel.text = opVsData.name;

		dataHolder.setSTFull();

		playerStaminaLabel.text = string.Format(
			Localization.Get("0401 Challenge - Stamina Value"), chVsData.initialStamina);
		opponentStaminaLabel.text = string.Format(
			Localization.Get("0401 Challenge - Stamina Value"), opVsData.initialStamina);

		// Six skill slots per side; skills past the sixth get no slot, and unused slots are
		// hidden. Player slots are re-enabled explicitly because disableInterface switches them
		// off.
		for(int i = 0; i < 6; i ++)
		{
			if(i < chVsData.skills.Count)
			{
				skillButtonList[i].GetComponent<BoxCollider>().enabled = true;
				skillButtonList[i].GetComponent<UIButton>().enabled = true;
				skillButtonList[i].gameObject.SetActive(true);
				skillButtonList[i].setSkill(chVsData, i);
				skillButtonList[i].refresh();
			}
			else
			{
				skillButtonList[i].gameObject.SetActive(false);
			}

			if(i < opVsData.skills.Count)
			{
				oppSkillList[i].gameObject.SetActive(true);
				oppSkillList[i].setSkill(opVsData, i);
				oppSkillList[i].refresh();
			}
			else
			{
				oppSkillList[i].gameObject.SetActive(false);
			}
		}

		// One action button per side for each of the first three ATYPE_CODE entries.
		for(int i = 0 ; i < 3 ; i++)
		{
			string aType = BaseChallengeSimulator.ATYPE_CODE[i];

			actionButtonList[i].setAction(aType, chVsData, confCategory);
			actionButtonList[i].refresh();

			oppActionList[i].setAction(aType, opVsData, confCategory);
			oppActionList[i].refresh();
		}

		playSequence(0);
	}

	/// <summary>
	/// Starts a turn. It resets both sides' turn data, except on the first turn while actionData is
	/// null. It then records a fresh ActionData, lets the simulator pick the opponent's skills and
	/// rewinds skillOpponentIndex so they play in order. The labels use elapsedTurns before this
	/// turn is counted: with limitTurns 10 and elapsedTurns 0 they read turn 1 and 10 left.
	/// </summary>
	private void prepareNewTurn()
	{
		// Reset if not first turn
		if(actionData != null)
		{
			BaseChallengeSimulator.Helper_ResetTurnBeginningData(opVsData, confChallenge);
			BaseChallengeSimulator.Helper_ResetTurnBeginningData(chVsData, confChallenge);
		}

		actionData = new BaseChallengeSimulator.ActionData();
		turnActions.Add(actionData);

		refreshActionSkill();

		BaseChallengeSimulator.Helper_ChooseOpponentUsedSkills(opVsData, chVsData, randomizer, actionData, confChallenge);
		skillOpponentIndex = 0;

		turnNumberLabel.text = string.Format(Localization.Get("0401 Challenge - Turn Value"), elapsedTurns + 1);
		turnLeftLabel.text = string.Format(Localization.Get("0401 Challenge - Turn Left"), confChallenge.limitTurns - elapsedTurns);
	}

	private void refreshActionSkill()
	{
		foreach(ChallengeItemAction actionItem in actionButtonList) actionItem.refresh();
		foreach(ChallengeItemSkill skillItem in skillButtonList) skillItem.refresh();

		foreach(ChallengeItemAction actionItem in oppActionList) actionItem.refresh();
		foreach(ChallengeItemSkill skillItem in oppSkillList) skillItem.refresh();
	}

	/// <summary>
	/// Takes the next chosen opponent skill, applies it to the shared state, then plays its
	/// sequence.
	/// </summary>
	private void prepareOppSkill()
	{
		BaseSystemEquipment.SkillData skill = opVsData.turnUsedSkills[skillOpponentIndex++];

		BaseChallengeSimulator.Helper_ApplySkill(opVsData, chVsData, randomizer, actionData, confChallenge, skill, ref extraSkillType, ref extraSkillValue);

		int skillIndex = UtilGeneral.GetArrayIndex<string>(BaseChallengeSimulator.SKILL_CODE, skill.code);
		playSkillSequence(false, skillIndex);
	}

	private void delayedPrepareOppSkill()
	{
		StartCoroutine(delayedFunction(prepareOppSkill));
	}

	/// <summary>
	/// Waits one frame and then runs the callback, so the next opponent skill starts outside the
	/// finished callback of the previous one.
	/// </summary>
	private IEnumerator delayedFunction(EventDelegate.Callback function)
	{
		yield return null;
		function();
	}

	/// <summary>
	/// Builds the skill banner for the skill about to play from extraSkillType and extraSkillValue.
	/// The recover, boost, allout, concentrate, observe and adrenaline group styles the user's own
	/// panel. The taunt, wrath, pokerface and provoke group styles the other side's panel with a
	/// down marker and decrease text.
	/// </summary>
	private void prepareSkillAnimation(int skillIndex)
	{
		UISprite[] activeSprites;
		UILabel activeLabel;
		UISprite[] deactiveSprites;
		UILabel deactiveLabel;

		if(skillSelf)
		{
			activeSprites = playerSkillSprites;
			activeLabel = playerSkillLabel;

			deactiveSprites = opponentSkillSprites;
			deactiveLabel = opponentSkillLabel;
		}
		else
		{
			activeSprites = opponentSkillSprites;
			activeLabel   = opponentSkillLabel;

			deactiveSprites = playerSkillSprites;
			deactiveLabel   = playerSkillLabel;
		}

		string skillCode = BaseChallengeSimulator.SKILL_CODE[skillIndex];

		switch(skillIndex)
		{
			case BaseChallengeSimulator.SKILL_RECOVER:
			case BaseChallengeSimulator.SKILL_BOOST:
			case BaseChallengeSimulator.SKILL_ALLOUT:
			case BaseChallengeSimulator.SKILL_CONCENTRATE:
			case BaseChallengeSimulator.SKILL_OBSERVE:
			case BaseChallengeSimulator.SKILL_ADRENALINE:
			{
				activeSprites[0].color = color.colorSkillBGSelf;

				for(int i = 1; i < 4; i ++) activeSprites[i].color = color.colorSkillBaseSelf;

				activeSprites[3].spriteName = string.Format("icon_ability_{0}", skillCode);
				break;
			}

			case BaseChallengeSimulator.SKILL_TAUNT:
			case BaseChallengeSimulator.SKILL_WRATH:
			case BaseChallengeSimulator.SKILL_POKERFACE:
			case BaseChallengeSimulator.SKILL_PROVOKE:
			{
				deactiveSprites[0].color = color.colorSkillBGVs;
				for(int i = 1; i < 4; i ++) deactiveSprites[i].color = color.colorSkillBaseVs;

				deactiveSprites[3].spriteName = string.Format("icon_ability_{0}", skillCode);
				break;
			}
		}

		// Sprite 2 takes the marker: cost for recover and adrenaline, up for the four increase
		// skills, and down on the other side's panel for the last group.
		switch(skillIndex)
		{
			case BaseChallengeSimulator.SKILL_RECOVER:
			case BaseChallengeSimulator.SKILL_ADRENALINE:
			{
				activeSprites[2].spriteName = "skill_cost";
				break;
			}

			case BaseChallengeSimulator.SKILL_BOOST:
			case BaseChallengeSimulator.SKILL_ALLOUT:
			case BaseChallengeSimulator.SKILL_CONCENTRATE:
			case BaseChallengeSimulator.SKILL_OBSERVE:
			{
				activeSprites[2].spriteName = "skill_up";
				break;
			}

			case BaseChallengeSimulator.SKILL_TAUNT:
			case BaseChallengeSimulator.SKILL_WRATH:
			case BaseChallengeSimulator.SKILL_POKERFACE:
			case BaseChallengeSimulator.SKILL_PROVOKE:
			{
				deactiveSprites[2].spriteName = "skill_down";
				break;
			}

		}

		switch(skillIndex)
		{
			case BaseChallengeSimulator.SKILL_RECOVER:
			{
				activeLabel.text = string.Format(
					Localization.Get("0401 Challenge - Skill Recover"), extraSkillValue);
				break;
			}

			case BaseChallengeSimulator.SKILL_ADRENALINE:
			{
				activeLabel.text = string.Format(
					Localization.Get("0401 Challenge - Skill Cost"), extraSkillValue);
				break;
			}

			case BaseChallengeSimulator.SKILL_BOOST:
			case BaseChallengeSimulator.SKILL_ALLOUT:
			case BaseChallengeSimulator.SKILL_CONCENTRATE:
			case BaseChallengeSimulator.SKILL_OBSERVE:
			{
				// extraSkillType selects which action the change applies to; it is turned into
				// that action's code for the localized name.
				string extraSkillCode = confCategory.actions[extraSkillType].actCode;
				string typeString     = Localization.Get(string.Format("0401 Type - Action {0}", extraSkillCode));
				activeLabel.text      = string.Format(Localization.Get("0401 Challenge - Skill Increase"), typeString, extraSkillValue);
				break;
			}

			case BaseChallengeSimulator.SKILL_TAUNT:
			case BaseChallengeSimulator.SKILL_WRATH:
			case BaseChallengeSimulator.SKILL_POKERFACE:
			case BaseChallengeSimulator.SKILL_PROVOKE:
			{
				string extraSkillCode = confCategory.actions[extraSkillType].actCode;
				string typeString     = Localization.Get(string.Format("0401 Type - Action {0}", extraSkillCode));
				deactiveLabel.text    = string.Format(Localization.Get("0401 Challenge - Skill Decrease"), typeString, extraSkillValue);
				break;
			}
		}

		// Recover also replaces that side's cost label with the recovered amount, shown in the
		// increase color.
		if(skillIndex == BaseChallengeSimulator.SKILL_RECOVER)
		{
			UILabel staminaLabel;

			if(skillSelf) staminaLabel = playerCostLabel;
			else          staminaLabel = opponentCostLabel;

			staminaLabel.text = string.Format(Localization.Get("0401 Challenge - Stamina Recover"), extraSkillValue);
			staminaLabel.color = color.colorSTIncrease;
		}
	}

	#endregion

	#region END

	/// <summary>
	/// Counts the turn just resolved, then reports whether either side's stamina is at or below
	/// zero or the turn limit is reached. With limitTurns 10, the tenth call returns true even when
	/// both sides are above zero.
	/// </summary>
	private bool isEnd()
	{
		elapsedTurns ++;
		return chVsData.currStamina <= 0 || opVsData.currStamina <= 0 || elapsedTurns >= confChallenge.limitTurns;
	}

	private void endChallengeSkip()
	{
		onChallengeSkipAuto();
	}

	private void endChallengeStart()
	{
		onChallengeEndStart();
	}

	private void endChallengeComplete()
	{
		// The completion callback fires only once, and only after setLoadComplete.
		if(!allComplete && loadComplete)
		{
			onChallengeEndComplete();
			allComplete = true;
		}
	}

	#endregion

	#region UTILITY : SEQUENCE

	/// <summary>
	/// Records the index for onAnimationFinished and restarts the holder's sequence from time zero.
	/// </summary>
	private void playSequence(int sequenceIndex)
	{
		this.lastSequenceIndex = sequenceIndex;

		USSequencer sq = dataHolder.animationSequence[sequenceIndex];
		sq.SetPlaybackTime(0);
		sq.Play();
	}

	/// <summary>
	/// Prepares the banner first so it is set before the side's sequence, chosen by skill index,
	/// plays; lastSequenceIndex is left unchanged.
	/// </summary>
	private void playSkillSequence(bool self, int skillIndex)
	{
		this.skillSelf = self;
		prepareSkillAnimation(skillIndex);

		USSequencer sq = null;

		if(self)
		{
			sq = dataHolder.playerSkillSequence[skillIndex];
		}
		else
		{
			sq = dataHolder.opponentSkillSequence[skillIndex];
		}

		Debug.Log("SKILL ["+skillSelf+"] ["+skillIndex+"] "+sq.name);

		sq.SetPlaybackTime(0);
		sq.Play();
	}

	#endregion

	#region UTILITY : INTERFACE

	/// <summary>
	/// Switches off both the UIButton and the BoxCollider on every player button, so no press
	/// registers while a sequence runs.
	/// </summary>
	private void disableInterface()
	{
		foreach(ChallengeItemSkill challengeSkill in skillButtonList)
		{
			challengeSkill.GetComponent<UIButton>().enabled = false;
			challengeSkill.GetComponent<BoxCollider>().enabled = false;
		}

		foreach(ChallengeItemAction challengeAction in actionButtonList)
		{
			challengeAction.GetComponent<UIButton>().enabled = false;
			challengeAction.GetComponent<BoxCollider>().enabled = false;
		}
	}

	/// <summary>
	/// Action buttons always come back; skill buttons come back only when isEnabled reports true.
	/// </summary>
	private void enableInterface()
	{
		foreach(ChallengeItemSkill challengeSkill in skillButtonList)
		{
			if(challengeSkill.isEnabled())
			{
				challengeSkill.GetComponent<BoxCollider>().enabled = true;
				challengeSkill.GetComponent<UIButton>().enabled = true;
			}
		}

		foreach(ChallengeItemAction challengeAction in actionButtonList)
		{
			challengeAction.GetComponent<BoxCollider>().enabled = true;
			challengeAction.GetComponent<UIButton>().enabled = true;
		}
	}

	#endregion
}

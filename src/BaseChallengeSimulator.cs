/*
 * Simulates a turn-based stamina duel between a challenger and an opponent, using challenge
 * config. Helper_GetVSData builds each side's VSData, and Helper_ResetTurnBeginningData clears the
 * per-turn fields. A turn then picks skills for each side, applies them with Helper_ApplySkill,
 * picks actions, scales damage with Helper_ApplyActionWeaknessMod, and settles stamina with
 * Helper_ApplyStaminaAndDamageCosts. Draws from the passed FSRandom are appended to
 * ActionData.op_rands in the order they are taken, and challenger skill positions go to
 * used_skills. The HelperClient methods make their own picks with UnityEngine.Random, and those
 * picks are not logged in op_rands.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseChallengeSimulator {

  public const string DMGRATE_LOW = "low";
  public const string DMGRATE_MEDIUM = "medium";
  public const string DMGRATE_HIGH = "high";

  public const string WEAKNESS_NEUTRAL = "neutral";
  public const string WEAKNESS_WEAK = "weak";
  public const string WEAKNESS_STRONG = "strong";

  /// <summary>
  /// ATYPE values are indexes into ATYPE_CODE, whose strings are used as keys of currentDamage,
  /// turnCostStamina and the weakness relations below.
  /// </summary>
  public const int  ATYPE_AGGRESIVE = 0;
  public const int ATYPE_DEFENSIVE = 1;
  public const int  ATYPE_TRICK = 2;

  public static readonly string[] ATYPE_CODE = new [] {
    "aggresive", "defensive", "trick"
  };

  /// <summary>
  /// Each ACTION value is the index of its code in ACTION_CODE.
  /// </summary>
  public const int  ACTION_AEROSAVE = 0;
  public const int  ACTION_ALLEYCROSS = 1;
  public const int  ACTION_BODYCHARGE = 2;
  public const int  ACTION_BUILDPLAY = 3;
  public const int  ACTION_CHIP = 4;
  public const int  ACTION_CLEARING = 5;
  public const int  ACTION_COVERING = 6;
  public const int  ACTION_CUTINSIDE = 7;
  public const int  ACTION_DIVEIN = 8;
  public const int  ACTION_DRIBBLE = 9;
  public const int  ACTION_DRIVEKICK = 10;
  public const int  ACTION_FEINTSHOT = 11;
  public const int  ACTION_HEADING = 12;
  public const int  ACTION_LOWCROSS = 13;
  public const int  ACTION_MANMARK = 14;
  public const int  ACTION_MINDREAD = 15;
  public const int  ACTION_OVERHEADKICK = 16;
  public const int  ACTION_POSITIONING = 17;
  public const int  ACTION_RABONA = 18;
  public const int  ACTION_SLIDEIN = 19;
  public const int  ACTION_TACKLE = 20;
  public const int  ACTION_TAPSHOT = 21;
  public const int  ACTION_TIKITAKA = 22;
  public const int  ACTION_VOLLEYKICK = 23;

  public static readonly string[] ACTION_CODE = new [] {
    "aero_save", "alley_cross", "body_charge", "build_play", "chip",
    "clearing", "covering", "cut_inside", "dive_in", "dribble",
    "drive_shot", "feint_shot", "header", "low_cross", "man_mark",
    "mind_read", "overhead", "positioning", "rabonna", "slide_in",
    "tackle", "tap_shot", "tiki_taka", "volley"
  };

  /// <summary>
  /// Each SKILL value indexes SKILL_CODE; the recover code is compared with skill codes so recovery
  /// skills can be skipped while stamina is above 85%.
  /// </summary>
  public const int SKILL_RECOVER = 0;
  public const int SKILL_TAUNT = 1;
  public const int SKILL_WRATH = 2;
  public const int SKILL_POKERFACE = 3;
  public const int SKILL_PROVOKE = 4;
  public const int SKILL_BOOST = 5;
  public const int SKILL_ALLOUT = 6;
  public const int SKILL_CONCENTRATE = 7;
  public const int SKILL_OBSERVE = 8;
  public const int SKILL_ADRENALINE = 9;

  public static readonly string[] SKILL_CODE = new [] {
    "recover", "taunt", "wrath", "pokerface", "provoke",
    "boost", "allout", "concentrate", "observe", "adrenaline"
  };

  /// <summary>
  /// Compared with a skill's configured effectType in Helper_ApplySkill to choose what the skill
  /// does.
  /// </summary>
  public const string SEFFECT_RECOVER = "recover_stamina";
  public const string SEFFECT_INCDMG = "increase_damage";
  public const string SEFFECT_RDCDMG = "reduce_damage";
  public const string SEFFECT_RDCCOST = "reduce_stamina_cost";

  public static readonly string[] WEAKNESS_CODE = new [] {
    "strong", "weak", "neutral"
  };

  /// <summary>
  /// Per-side duel state. Fields up to levelgen are set in Helper_GetVSData; the rest are per-turn
  /// values reset by Helper_ResetTurnBeginningData. The skills list loses each entry as it is
  /// picked.
  /// </summary>
  public class VSData {
    public string userID;
    public int initialStamina;
    public int currStamina;
    public List<BaseSystemEquipment.SkillData> skills;
    public Dictionary<string, int> baseDamage;
    public string name;
    public string levelgen;

    public List<BaseSystemEquipment.SkillData> disabledSkill;
    public Dictionary<string, int> currentDamage;
    public string turnActType;
    public List<BaseSystemEquipment.SkillData> turnUsedSkills;
    public int turnDamage;
    public Dictionary<string, int> turnCostStamina;
    public string turnActStrength;
    public int turnStaminaSkill;
    public int turnStaminaDamage;

    /// <summary>
    /// Stamina as fractions of initialStamina: before this turn's costs, after the action cost, and
    /// after the action cost plus incoming damage.
    /// </summary>
    public float turnSTRateBase;
    public float turnSTRateSkill;
    public float turnSTRateDamage;
  }

  /// <summary>
  /// op_rands logs randomizer draws in the order they are taken; used_skills logs the position each
  /// challenger skill held in skills when it was picked; act_type is the challenger's chosen
  /// action.
  /// </summary>
  public class ActionData {
    public List<float> op_rands;
    public List<int> used_skills;
    public string act_type;
    
    public ActionData() {
      this.op_rands = new List<float>();
      this.used_skills = new List<int>();
      this.act_type = string.Empty;
    }
  }

  public static VSData Helper_GetVSData(
    BaseUser userData,
    BaseSystemConfig.ActivityChallenge confChallenge,
    Dictionary<string, BaseSystemConfig.ChallengeActionData> confAction,
    bool isQuestNPC
  ) {
    var _equipCategories = SystemConfig.GetInstance().config.equipCategories;

    var stamrules = confChallenge.rulesStamina;
    // Starting stamina grows linearly: level 10 with amountLevel 5 and generation 2 with amountGen
    // 20 gives 50 + 40 = 90.
    var initialStamina = userData.level * stamrules.amountLevel + userData.generation * stamrules.amountGen;
    BaseStats actualStats;
    List<BaseSystemEquipment.SkillData> skills;
    string name;
    if (isQuestNPC) {
      var npcData = (BaseUserNpc)userData;
      actualStats = Helper_GetQuestNpcTotalStats(npcData);

      skills = new List<BaseSystemEquipment.SkillData>(npcData.skills);
      name = userData.nameFirst;
    } else {
      actualStats = userData.getTotalStats(true);

      skills = new List<BaseSystemEquipment.SkillData>();
      // Walking the categories in key order fixes the order of the collected skills; each value
      // names the slot read from equipEquipments.
      var sortedEquipCategories = new SortedList<string, string>(_equipCategories);
      foreach (var category in sortedEquipCategories) {
        var equipment = userData.equipEquipments[category.Value];
        // Empty slots, and equipment without a skill code, add nothing.
        if (equipment == null || string.IsNullOrEmpty(equipment.skill.code)) continue;

        skills.Add(equipment.skill);
      }

      name = userData.getShortName();
    }
	var baseDamages = new Dictionary<string, int>();
    // Each configured action's base damage is the sum of its listed stats, raised to minDamage if
    // lower; the config keys become the damage dictionary keys.
    foreach (var actConfig in confAction) {
      var total = 0;
      foreach (var stat in actConfig.Value.stats) {
        total += actualStats[stat];
      }

      if (total < confChallenge.minDamage) {
        total = confChallenge.minDamage;
      }
      baseDamages.Add(actConfig.Key, total);
    }

    var lvltext = string.Format(Localization.Get("0000 General - Level Gen"),userData.level,userData.generation);
    var data = new VSData {
      userID = userData.userID,
      initialStamina = initialStamina,
      currStamina = initialStamina,
      skills = skills,
      baseDamage = baseDamages,
      name = name,
      levelgen = lvltext,
      turnUsedSkills = new List<BaseSystemEquipment.SkillData>(),
      disabledSkill = new List<BaseSystemEquipment.SkillData>()
    };

    // At this point turnUsedSkills is empty, so nothing moves to disabledSkill; the call fills the
    // turn fields and the stamina costs.
    Helper_ResetTurnBeginningData(data, confChallenge);
    return data;
  }

  public static void Helper_ResetTurnBeginningData(VSData executorVsData, BaseSystemConfig.ActivityChallenge confChallenge) {
    // Skills used last turn are appended to disabledSkill; this must run before turnUsedSkills is
    // replaced below.
    executorVsData.disabledSkill.AddRange(executorVsData.turnUsedSkills);
    executorVsData.turnActStrength = BaseChallengeSimulator.WEAKNESS_NEUTRAL;
    executorVsData.turnStaminaSkill = 0;
    executorVsData.turnStaminaDamage = 0;

    executorVsData.turnSTRateBase = 0.0f;
    executorVsData.turnSTRateSkill = 0.0f;
    executorVsData.turnSTRateDamage = 0.0f;
    var stamrules = confChallenge.rulesStamina;
    // currentDamage restarts from baseDamage every turn, so damage changes made by skills last
    // only one turn.
    executorVsData.currentDamage = new Dictionary<string, int>(executorVsData.baseDamage);
    executorVsData.turnActType = string.Empty;
    executorVsData.turnUsedSkills = new List<BaseSystemEquipment.SkillData>();
    executorVsData.turnDamage = 0;
    executorVsData.turnCostStamina = new Dictionary<string, int>();
    // Action cost is the ceiling of costActionmod times base damage: costActionmod 0.3 and damage
    // 47 give ceil(14.1) = 15.
    foreach (var data in executorVsData.baseDamage) {
      var costTurn = Mathf.CeilToInt(stamrules.costActionmod * data.Value);
      executorVsData.turnCostStamina.Add(data.Key, costTurn);
    }
  }

  public static void Helper_ChooseOpponentUsedSkills(
    VSData opVsData,
    VSData chVsData,
    FSRandom randomizer,
    ActionData actionData,
    BaseSystemConfig.ActivityChallenge confChallenge
  ) {
    var confChallengeRule = confChallenge.rulesOpponents;
    var collatedSkills = new List<BaseSystemEquipment.SkillData>();

    // The second-smallest challenger damage is compared with the opponent's stamina; this needs at
    // least two damage entries.
    var sortedDamage = new List<int>(chVsData.currentDamage.Values);
    sortedDamage.Sort();
    var enemiesVeryLowStamina = sortedDamage[1] >= opVsData.currStamina;
    // When that damage alone could drain the opponent, it uses every remaining skill with no draw,
    // and its skill list is emptied.
    if (enemiesVeryLowStamina) {
      foreach (var skill in opVsData.skills) {
        collatedSkills.Add(skill);
      }
      opVsData.skills = new List<BaseSystemEquipment.SkillData>();
    } else {
      var staminaRate = (float)opVsData.currStamina/(float)opVsData.initialStamina;
      var nonRecoverskillLength = opVsData.skills.Count;
      // Above 85% stamina, recovery skills are left out of both the count and the candidates.
      if (staminaRate > 0.85) {
        nonRecoverskillLength = 0;
        foreach (BaseSystemEquipment.SkillData each in opVsData.skills) {
          if (each.code.Equals(SKILL_CODE[SKILL_RECOVER]))  continue;
          nonRecoverskillLength++;
        }
      }

      var pickMinSkill = confChallengeRule.amountSkills[0];
      var pickMaxSkill = confChallengeRule.amountSkills[1];
      // The upper bound cannot exceed the candidate count; if there are fewer candidates than the
      // minimum, no skill is used this turn.
      pickMaxSkill = Mathf.Min(pickMaxSkill, nonRecoverskillLength);

      if (nonRecoverskillLength >= pickMinSkill) {
        var pickAmount = randomizer.next(pickMinSkill, pickMaxSkill);
        actionData.op_rands.Add(pickAmount);
        // Candidates are rebuilt on each pass because RemoveAt shifts the indexes; a picked skill
        // leaves opVsData.skills, so it cannot be drawn again.
        while (collatedSkills.Count < pickAmount) {
          var availableIdx = new List<int>();
          for (int i = 0, iLen = opVsData.skills.Count; i < iLen; i++) {
            var ski = opVsData.skills[i];
            if (staminaRate > 0.85 && ski.code.Equals(SKILL_CODE[SKILL_RECOVER]))  continue;
            availableIdx.Add(i);
          }

          var idxLen = availableIdx.Count;
          var pick = randomizer.next(0, idxLen - 1);
          actionData.op_rands.Add(pick);
          var pickId = availableIdx[pick];
          
          collatedSkills.Add(opVsData.skills[pickId]);
          opVsData.skills.RemoveAt(pickId);
          availableIdx.RemoveAt(pick);
        }
      }
    }

    // Replaces, rather than extends, the turn's skill list.
    opVsData.turnUsedSkills = collatedSkills;
  }

  /// <summary>
  /// The index is taken before removal, so used_skills holds each skill's position as the list
  /// stood at that pick.
  /// </summary>
  public static void Helper_ChooseChallengerSkill(VSData chVsData, ActionData actionData, BaseSystemEquipment.SkillData skillData) {
    chVsData.turnUsedSkills.Add(skillData);
    var idx = chVsData.skills.IndexOf(skillData);
    chVsData.skills.RemoveAt(idx);
    actionData.used_skills.Add(idx);
  }

  public static void Helper_ApplySkill(
    VSData executorVsData,
    VSData secondVsData,
    FSRandom randomizer,
    ActionData actionData,
    BaseSystemConfig.ActivityChallenge confChallenge,
    BaseSystemEquipment.SkillData useData,
    ref string extraType,
    ref int extraValue
  ) {
    var atypes = BaseChallengeSimulator.ATYPE_CODE;
    var lastatypeidx = atypes.Length-1;
    var skillconfigs = confChallenge.skills;
    var code = useData.code;
    var level = useData.level;
    // modpercent is indexed by skill level, so the config list must cover every level that is
    // used.
    var skillconfig = skillconfigs[code];
    var exdata = skillconfig.extraData;
    var modpercent = skillconfig.modpercent[level];

    string atype;
    int from;
    int value;
    int choose;
    int calc;
    int acost;
    int calcost;

    switch (skillconfig.effectType) {
    // Recovery adds ceil(modpercent × initialStamina), capped at initialStamina, and extraValue is
    // the real gain: initial 200, current 180 and modpercent 0.15 give 30, capped to 200, so 20.
    case SEFFECT_RECOVER:
      from = executorVsData.currStamina;
      calc = Mathf.CeilToInt(modpercent * executorVsData.initialStamina);
      executorVsData.currStamina = Mathf.Clamp(executorVsData.currStamina + calc, 0, executorVsData.initialStamina);
      extraValue = executorVsData.currStamina - from;
      break;
    case SEFFECT_INCDMG:
      switch (exdata) {
      // "random" picks one action type with a logged draw; any other extraData names the action
      // type directly. The executor's damage for that type rises by ceil(modpercent × current).
      case "random":
        choose = randomizer.next(0, lastatypeidx);
        actionData.op_rands.Add(choose);

        atype = atypes[choose];
        extraType = atype;
        calc = Mathf.CeilToInt(modpercent * executorVsData.currentDamage[atype]);
        extraValue = calc;
        executorVsData.currentDamage[atype] += calc;
        break;
      default:
        extraType = exdata;
        calc = Mathf.CeilToInt(modpercent * executorVsData.currentDamage[exdata]);
        extraValue = calc;
        executorVsData.currentDamage[exdata] += calc;
        break;
      }
      break;
    // Lowers the other side's current damage by ceil(modpercent × value), not below minDamage;
    // extraValue is the actual cut: 50 with modpercent 0.2 becomes 40, so extraValue is 10.
    case SEFFECT_RDCDMG:
      switch (exdata) {
      case "random":
        choose = randomizer.next(0, lastatypeidx);
        actionData.op_rands.Add(choose);
        
        atype = atypes[choose];
        value = secondVsData.currentDamage[atype];
        calc = Mathf.CeilToInt(modpercent * value);
        secondVsData.currentDamage[atype] = Mathf.Clamp(value - calc, confChallenge.minDamage, value);
        extraType = atype;
        extraValue = value - secondVsData.currentDamage[atype];
        break;
      default:
        value = secondVsData.currentDamage[exdata];
        calc = Mathf.CeilToInt(modpercent * value);
        secondVsData.currentDamage[exdata] = Mathf.Clamp(value - calc, confChallenge.minDamage, value);
        extraType = exdata;
        extraValue = value - secondVsData.currentDamage[exdata];
        break;
      }
      break;
    // Cuts this turn's stamina cost for every action type, floored at minDamage, and reports the
    // percentage: modpercent 0.25 gives extraValue 25. extraType is left unchanged here and for
    // recovery.
    case SEFFECT_RDCCOST:
      foreach (var atypecode in atypes) {
        acost = executorVsData.turnCostStamina[atypecode];
        calcost = Mathf.CeilToInt(modpercent * acost);
        executorVsData.turnCostStamina[atypecode] = Mathf.Clamp(acost - calcost, confChallenge.minDamage, acost);
      }
      extraValue = Mathf.RoundToInt(modpercent * 100);
      break;
    }
  }

  public static void Helper_ChooseOpponentAction(
    VSData opVsData,
    FSRandom randomizer,
    ActionData actionData,
    BaseSystemConfig.ActivityChallenge confChallenge
  ) {
    var confChallengeRule = confChallenge.rulesOpponents;
    // Orders action types by current damage, ascending, with ties going by ATYPE_CODE order; it
    // then maps lowest, middle and highest to the low, medium and high rates.
    var sortHelper = BaseChallengeSimulator.ATYPE_CODE;
    List<KeyValuePair<string, int>> sortedActions = new List<KeyValuePair<string,int>>();
    foreach (var act in BaseChallengeSimulator.ATYPE_CODE) {
      sortedActions.Add(new KeyValuePair<string, int>(act, opVsData.currentDamage[act]));
    }
    sortedActions.Sort(delegate (KeyValuePair<string, int> a, KeyValuePair<string, int> b) {
      if(a.Value < b.Value) return -1;
      else if (a.Value > b.Value) return 1;
      else {
        int aidx = UtilGeneral.GetArrayIndex(sortHelper, a.Key);
        int bidx = UtilGeneral.GetArrayIndex(sortHelper, b.Key);
        return aidx >= bidx ? 1 : -1;
      }
    });

    var dmgRates = new Dictionary<string, string>();
    dmgRates.Add(DMGRATE_LOW, sortedActions[0].Key);
    dmgRates.Add(DMGRATE_MEDIUM, sortedActions[1].Key);
    dmgRates.Add(DMGRATE_HIGH, sortedActions[2].Key);

    // The roll runs from 0 to 100 in hundredths, and rate weights are subtracted in order until it
    // reaches zero. With low 20, medium 30 and high 50, a roll of 45.5 falls to 25.5 and then
    // -4.5, so medium is chosen.
    var random = randomizer.next(0, 10000)/100.0f;
    actionData.op_rands.Add(random);
    var action = string.Empty;

    foreach (var dmgrate in confChallengeRule.damageRate) {
      random -= dmgrate.Value;
      if (random <= 0.0f) {
        action = dmgRates[dmgrate.Key];
        break;
      }
    }
    opVsData.turnActType = action;
    // turnDamage starts as the action's current damage, before weakness scaling.
    opVsData.turnDamage = opVsData.currentDamage[action];
  }

  /// <summary>
  /// Sets the challenger's action and turnDamage from current damage, so skills must be applied
  /// before this call.
  /// </summary>
  public static void Helper_ChooseChallengerAction(VSData chVsData, ActionData actionData, string chosenAction) {
    actionData.act_type = chosenAction;
    chVsData.turnActType = chosenAction;
    chVsData.turnDamage = chVsData.currentDamage[chosenAction];
  }

  public static void Helper_ApplyActionWeaknessMod(
    VSData executorVsData,
    VSData secondVsData,
    BaseSystemConfig.ActivityChallenge confChallenge
  ) {
    var confChallengeWeakness = confChallenge.weakness;
    var initial = executorVsData.turnActType;
    var fightto = secondVsData.turnActType;
    var resultWeaknessTo = string.Empty;
    // relations maps each action type to the one it is weak against; if neither relation links the
    // two actions, damage is unchanged.
    if (confChallengeWeakness.relations[initial].Equals(fightto)) {
      resultWeaknessTo = BaseChallengeSimulator.WEAKNESS_WEAK;
    } else if (confChallengeWeakness.relations[fightto].Equals(initial)) {
      resultWeaknessTo = BaseChallengeSimulator.WEAKNESS_STRONG;
    } else {
      resultWeaknessTo = BaseChallengeSimulator.WEAKNESS_NEUTRAL;
    }

    // modDamage 1.5 on damage 40 gives ceil(26.67) = 27 when weak and 60 when strong.
    switch (resultWeaknessTo) {
    case BaseChallengeSimulator.WEAKNESS_WEAK:
      var clear = 1.0f / confChallengeWeakness.modDamage;
      executorVsData.turnDamage = Mathf.CeilToInt(clear * executorVsData.turnDamage);
      break;
    case BaseChallengeSimulator.WEAKNESS_STRONG:
      var amp = confChallengeWeakness.modDamage;
      executorVsData.turnDamage = Mathf.CeilToInt(amp * executorVsData.turnDamage);
      break;
    }

    executorVsData.turnActStrength = resultWeaknessTo;
  }

  /// <summary>
  /// Uses the other side's turnDamage, so weakness scaling must be done for both sides before
  /// either side calls this.
  /// </summary>
  public static void Helper_ApplyStaminaAndDamageCosts(VSData executorVsData, VSData secondVsData) {
    var actionType = executorVsData.turnActType;
    // The snapshots are clamped to 0..initialStamina, but currStamina below is not clamped and can
    // drop under zero. Example: initial 200, current 100, cost 15 and incoming 30 give 85 and 55,
    // rates 0.5, 0.425 and 0.275, and currStamina 55.
    executorVsData.turnStaminaSkill = Mathf.Clamp(
      executorVsData.currStamina - executorVsData.turnCostStamina[actionType]
      , 0, executorVsData.initialStamina);
    executorVsData.turnStaminaDamage = Mathf.Clamp(
      executorVsData.turnStaminaSkill - secondVsData.turnDamage
      , 0, executorVsData.initialStamina);

    executorVsData.turnSTRateBase = (float)(executorVsData.currStamina) / (float)(executorVsData.initialStamina);
    executorVsData.turnSTRateSkill = (float)(executorVsData.turnStaminaSkill) / (float)(executorVsData.initialStamina);
    executorVsData.turnSTRateDamage = (float)(executorVsData.turnStaminaDamage) / (float)(executorVsData.initialStamina);

    executorVsData.currStamina -= executorVsData.turnCostStamina[actionType];
    executorVsData.currStamina -= secondVsData.turnDamage;
  }








  /// <summary>
  /// Challenger counterpart of the opponent skill choice, with the same low-stamina and 85% rules.
  /// The bounds are reduced by skills already chosen this turn, picks come from UnityEngine.Random,
  /// and each skill is applied at once.
  /// </summary>
  public static void HelperClient_ChooseApplyChallengerUsedSkills(
    VSData chVsData,
    VSData opVsData,
    FSRandom randomizer,
    ActionData actionData,
    BaseSystemConfig.ActivityChallenge confChallenge
  ) {
    var confChallengeRule = confChallenge.rulesOpponents;

    var sortedDamage = new List<int>(opVsData.currentDamage.Values);
    sortedDamage.Sort();
    var enemiesVeryLowStamina = sortedDamage[1] >= chVsData.currStamina;
    if (enemiesVeryLowStamina) {
      // Iterates over a copy because Helper_ChooseChallengerSkill removes each skill from
      // chVsData.skills.
      var showskills = new List<BaseSystemEquipment.SkillData>(chVsData.skills);
      foreach (var showskill in showskills) {
        var showResult = string.Empty;
        var showExtraValue = 0;
        Helper_ChooseChallengerSkill(chVsData, actionData, showskill);
        Helper_ApplySkill(chVsData, opVsData, randomizer, actionData, confChallenge, showskill, ref showResult, ref showExtraValue);
      }
    } else {
      var staminaRate = (float)chVsData.currStamina/(float)chVsData.initialStamina;
      var nonRecoverskillLength = chVsData.skills.Count;
      if (staminaRate > 0.85) {
        nonRecoverskillLength = 0;
        foreach (BaseSystemEquipment.SkillData each in chVsData.skills) {
          if (each.code.Equals(SKILL_CODE[SKILL_RECOVER]))  continue;
          nonRecoverskillLength++;
        }
      }

      var alreadyused = chVsData.turnUsedSkills.Count;
      // Example: amountSkills of 1..3 with one skill already chosen leaves 0 required and at most
      // 2 more, also capped by the candidate count.
      var skillstodo = Mathf.Max(0, confChallengeRule.amountSkills[0] - alreadyused);
      var pickMaxSkill = Mathf.Clamp(confChallengeRule.amountSkills[1] - alreadyused, 0, nonRecoverskillLength);

      if (nonRecoverskillLength >= skillstodo && pickMaxSkill > 0) {
        // UnityEngine.Random.Range with ints excludes the upper bound, so the +1 lets pickMaxSkill
        // itself be drawn.
        var pickAmount = Random.Range(skillstodo, pickMaxSkill + 1);
        var counter = 0;
        while (counter < pickAmount) {
          var availableIdx = new List<int>();
          for (int i = 0, iLen = chVsData.skills.Count; i < iLen; i++) {
            var ski = chVsData.skills[i];
            if (staminaRate > 0.85 && ski.code.Equals(SKILL_CODE[SKILL_RECOVER]))  continue;
            availableIdx.Add(i);
          }

          var idxLen = availableIdx.Count;
          var pick = Random.Range(0, idxLen);
          var pickId = availableIdx[pick];
          
          counter++;
          var skill = chVsData.skills[pickId];
          var extraType = string.Empty;
          var extraValue = 0;
          Helper_ChooseChallengerSkill(chVsData, actionData, skill);
          Helper_ApplySkill(chVsData, opVsData, randomizer, actionData, confChallenge, skill, ref extraType, ref extraValue);
        }
      }
    }
  }

  /// <summary>
  /// Picks the challenger's action with the same damage-rate roll as the opponent, but using
  /// UnityEngine.Random, so the roll is not added to op_rands; the result goes through
  /// Helper_ChooseChallengerAction and is logged as act_type.
  /// </summary>
  public static void HelperClient_ChooseChallengerAction(
    VSData chVsData,
    ActionData actionData,
    BaseSystemConfig.ActivityChallenge confChallenge
  ) {
    var confChallengeRule = confChallenge.rulesOpponents;
    var sortHelper = BaseChallengeSimulator.ATYPE_CODE;
    List<KeyValuePair<string, int>> sortedActions = new List<KeyValuePair<string,int>>();
    foreach (var act in BaseChallengeSimulator.ATYPE_CODE) {
      sortedActions.Add(new KeyValuePair<string, int>(act, chVsData.currentDamage[act]));
    }
    sortedActions.Sort(delegate (KeyValuePair<string, int> a, KeyValuePair<string, int> b) {
      if(a.Value < b.Value) return -1;
      else if (a.Value > b.Value) return 1;
      else {
        int aidx = UtilGeneral.GetArrayIndex(sortHelper, a.Key);
        int bidx = UtilGeneral.GetArrayIndex(sortHelper, b.Key);
        return aidx >= bidx ? 1 : -1;
      }
    });

    var dmgRates = new Dictionary<string, string>();
    dmgRates.Add(DMGRATE_LOW, sortedActions[0].Key);
    dmgRates.Add(DMGRATE_MEDIUM, sortedActions[1].Key);
    dmgRates.Add(DMGRATE_HIGH, sortedActions[2].Key);

    var random = Random.Range(0, 10000)/100.0f;
    var action = string.Empty;

    foreach (var dmgrate in confChallengeRule.damageRate) {
      random -= dmgrate.Value;
      if (random <= 0.0f) {
        action = dmgRates[dmgrate.Key];
        break;
      }
    }
    Helper_ChooseChallengerAction(chVsData, actionData, action);
  }

  /// <summary>
  /// Positive stats are scaled by condition as a percentage and floored, so 37 at condition 80
  /// gives 29; zero or negative stats are left as they are.
  /// </summary>
  private static BaseStats Helper_GetQuestNpcTotalStats(BaseUserNpc npcData) {
    var actual = new BaseStats(npcData.baseStats);
    
    var conditionMod = npcData.condition / 100f;
    foreach (var stat in BaseStats.StatString) {
      if (actual[stat] > 0) {
        actual[stat] = Mathf.FloorToInt(actual[stat] * conditionMod);
      }
    }

    return actual;
  }
}

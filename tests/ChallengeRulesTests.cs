/*
 * Calls BaseChallengeSimulator's helpers directly with a fixed config, without the game host or
 * any scene. It checks the skill effects and the damage changes set by the config's relations
 * table. It also checks that a random turn can be replayed from a seed and a draw count.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Xunit;

public class ChallengeRulesTests
{
	/// <summary>
	/// With these values, min_damage is 5, mod_damage is 2, and each skill's modpercent has one
	/// entry for level 0 and one for level 1.
	/// </summary>
	static readonly BaseSystemConfig.ActivityChallenge Conf = JObject.Parse(@"{
		'min_damage': 5,
		'rules_opponents': { 'amount_skills': [1, 2], 'damage_rate': { 'low': 20, 'medium': 30, 'high': 50 } },
		'skills': {
			'recover': { 'effect_type': 'recover_stamina', 'extra_data': '', 'modpercent': [0, 0.3] },
			'boost': { 'effect_type': 'increase_damage', 'extra_data': 'trick', 'modpercent': [0, 0.25] },
			'provoke': { 'effect_type': 'reduce_damage', 'extra_data': 'trick', 'modpercent': [0, 0.9] }
		},
		'weakness': { 'mod_damage': 2, 'relations': { 'aggresive': 'defensive', 'defensive': 'trick', 'trick': 'aggresive' } }
	}").ToObject<BaseSystemConfig.ActivityChallenge>();

	/// <summary>
	/// Every side starts from a stamina of 100 and damages of 30, 25 and 20 for the three action
	/// types. Only the current stamina and the skill list vary.
	/// </summary>
	static BaseChallengeSimulator.VSData Side(int stamina, params string[] skills)
	{
		BaseChallengeSimulator.VSData data = new BaseChallengeSimulator.VSData
		{
			initialStamina = 100,
			currStamina = stamina,
			skills = new List<BaseSystemEquipment.SkillData>(),
			currentDamage = new Dictionary<string, int> { { "aggresive", 30 }, { "defensive", 25 }, { "trick", 20 } },
			turnUsedSkills = new List<BaseSystemEquipment.SkillData>(),
		};
		foreach (string code in skills) data.skills.Add(new BaseSystemEquipment.SkillData { code = code, level = 1 });
		return data;
	}

	/// <summary>
	/// These are the expected changes at level 1 with the second modpercent entry. Recover adds 30
	/// but is capped at 100 from 90, so the change is 10. Boost adds 25% of trick 20, which is 5.
	/// Provoke would cut 18 from 20, but the result stops at min_damage 5, a change of 15.
	/// </summary>
	[Theory]
	[InlineData("recover", 10)]
	[InlineData("boost", 5)]
	[InlineData("provoke", 15)]
	public void Skill_EffectIsClampedToStaminaAndMinimumDamage(string code, int expectedChange)
	{
		BaseChallengeSimulator.VSData executor = Side(90);
		BaseChallengeSimulator.VSData target = Side(90);
		string extraType = string.Empty;
		int extraValue = 0;

		BaseChallengeSimulator.Helper_ApplySkill(executor, target, new FSRandom(1), new BaseChallengeSimulator.ActionData(), Conf,
			new BaseSystemEquipment.SkillData { code = code, level = 1 }, ref extraType, ref extraValue);

		Assert.Equal(expectedChange, extraValue);
		Assert.Equal(code == "recover" ? 100 : 90, executor.currStamina);
		Assert.Equal(code == "boost" ? 25 : 20, executor.currentDamage["trick"]);
		Assert.Equal(code == "provoke" ? 5 : 20, target.currentDamage["trick"]);
	}

	/// <summary>
	/// aggresive against defensive is weak, so 30 divided by mod_damage 2 gives 15. The reverse is
	/// strong, so 30 times 2 gives 60. The same type on both sides leaves 30.
	/// </summary>
	[Theory]
	[InlineData("aggresive", "defensive", BaseChallengeSimulator.WEAKNESS_WEAK, 15)]
	[InlineData("defensive", "aggresive", BaseChallengeSimulator.WEAKNESS_STRONG, 60)]
	[InlineData("trick", "trick", BaseChallengeSimulator.WEAKNESS_NEUTRAL, 30)]
	public void Action_WeaknessHalvesOrDoublesTheDamage(string action, string against, string strength, int damage)
	{
		BaseChallengeSimulator.VSData executor = Side(100);
		BaseChallengeSimulator.VSData other = Side(100);
		executor.turnActType = action;
		executor.turnDamage = 30;
		other.turnActType = against;

		BaseChallengeSimulator.Helper_ApplyActionWeaknessMod(executor, other, Conf);

		Assert.Equal(strength, executor.turnActStrength);
		Assert.Equal(damage, executor.turnDamage);
	}

	/// <summary>
	/// An opponent with four skills chooses the skills it uses, then its action. The floats it drew
	/// along the way are returned from op_rands.
	/// </summary>
	static List<float> OpponentTurn(FSRandom randomizer, out string action)
	{
		BaseChallengeSimulator.VSData opponent = Side(100, "boost", "provoke", "recover", "boost");
		BaseChallengeSimulator.ActionData actionData = new BaseChallengeSimulator.ActionData();
		BaseChallengeSimulator.Helper_ChooseOpponentUsedSkills(opponent, Side(100), randomizer, actionData, Conf);
		BaseChallengeSimulator.Helper_ChooseOpponentAction(opponent, randomizer, actionData, Conf);
		action = opponent.turnActType;
		return actionData.op_rands;
	}

	[Fact]
	public void Simulation_ATurnReplaysFromTheSeedAndTheDrawCount()
	{
		FSRandom played = new FSRandom(2024);
		string action;
		OpponentTurn(played, out action);
		// randCount after the first turn is the number of draws already used. A new FSRandom(2024,
		// count) is expected to continue from that same point.
		int count = played.randCount;
		List<float> second = OpponentTurn(played, out action);

		string replayedAction;
		List<float> replayed = OpponentTurn(new FSRandom(2024, count), out replayedAction);

		Assert.Equal(second, replayed);
		Assert.Equal(action, replayedAction);
		Assert.Contains(action, BaseChallengeSimulator.ATYPE_CODE);
	}
}

/*
 * Checks the match timing rules against a fixed clock: which phase a fixture is in, when its state
 * must be fetched again, how the match clock adds injury time, and which colour band a player
 * rating falls in. The constructor resets the general utilities and loads one pre-match config
 * before each case. Every expected timestamp below comes from Now and that config's windows: start
 * 3600, end 600, liveend 7200, postpone_prepare 1800, and getter delays 300 and 60.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class MatchRulesTests
{
	/// <summary>
	/// Fixed current time. Each fixture's timestamp is placed relative to it, so the cases read as
	/// seconds since kick-off.
	/// </summary>
	const int Now = 100000;

	public MatchRulesTests()
	{
		UtilGeneral.DestroyInstance();
		// xUnit builds a new instance for each case, so this config is reloaded every time. Its
		// keys are the only timings the expected values are derived from.
		SystemConfig.GetInstance().syncSystemConfigWithJSON(JObject.Parse(
			"{\"confPreMatch\":{\"start\":3600,\"end\":600,\"liveend\":7200,\"postpone_prepare\":1800,\"getter_delay_general\":300,\"getter_delay_postpone\":60}}"));
	}

	/// <summary>
	/// Sets only the kick-off timestamp and the live state. As the cases use them, -1 is a match
	/// not yet started, 0 one under way and 1 one that has ended.
	/// </summary>
	static BaseCompetitionData.ClubFixturesData Fixture(int timestamp, int live)
	{
		return new BaseCompetitionData.ClubFixturesData { timestamp = timestamp, live = live };
	}

	/// <summary>
	/// With sinceKickOff negative, kick-off lies ahead. At 3601 seconds ahead the fixture is still
	/// outside the 3600 start window. At exactly 3600 it enters preparation, and at 600 the bus
	/// leaves. At kick-off with live still -1 it is preparing, and 1800 seconds later
	/// (postpone_prepare) it is postponed.
	/// </summary>
	[Theory]
	[InlineData(-3601, -1, UtilMatch.PHASE_NEXT_MATCH)]
	[InlineData(-3600, -1, UtilMatch.PHASE_PREPARATION)]
	[InlineData(-600, -1, UtilMatch.PHASE_BUS_LEAVE)]
	[InlineData(0, -1, UtilMatch.PHASE_PREPARING)]
	[InlineData(1800, -1, UtilMatch.PHASE_POSTPONED)]
	[InlineData(5000, 0, UtilMatch.PHASE_KICK_OFF)]
	public void Fixture_PhaseFollowsTheClockAroundKickOff(int sinceKickOff, int live, int expected)
	{
		Assert.Equal(expected, UtilMatch.GetFixturePhase(Now, Fixture(Now - sinceKickOff, live)));
	}

	/// <summary>
	/// When the start is 0 seconds late, the next check comes after getter_delay_postpone, at
	/// Now+60. When it is 1790 seconds late, the postponement point (kick-off plus 1800, which is
	/// Now+10) comes before Now+60, so that point is returned.
	/// </summary>
	[Theory]
	[InlineData(0, Now + 60)]
	[InlineData(1790, Now - 1790 + 1800)]
	public void Fixture_LateKickOffIsCheckedAgainUntilPostponed(int sinceKickOff, int expected)
	{
		Assert.Equal(expected, UtilMatch.GetFixtureNext(Now, UtilMatch.PHASE_PREPARING, Fixture(Now - sinceKickOff, -1)));
	}

	/// <summary>
	/// For an upcoming fixture, its own kick-off is the next update. An overdue unstarted one is
	/// polled again 60 later. A live one is due at kick-off plus liveend 7200, or 300 from now once
	/// that has passed, for example at 8000 seconds in. An ended one never needs an update.
	/// </summary>
	[Theory]
	[InlineData(-1, Now + 500, Now + 500)]
	[InlineData(-1, Now - 10, Now + 60)]
	[InlineData(0, Now - 100, Now - 100 + 7200)]
	[InlineData(0, Now - 8000, Now + 300)]
	[InlineData(1, Now - 10, int.MaxValue)]
	public void Fixture_NextUpdateTimeDependsOnTheMatchState(int live, int timestamp, int expected)
	{
		// GetNextUpdateTime takes the base fixture type, so the club fixture goes into a list of
		// that type.
		List<BaseCompetitionData.FixturesData> fixtures = new List<BaseCompetitionData.FixturesData> { Fixture(timestamp, live) };
		Assert.Equal(expected, UtilMatch.GetNextUpdateTime(Now, fixtures));
	}

	/// <summary>
	/// All cases share one injury list. Extended and penalty let later turns reach the extra-time
	/// periods. Turn 2350 shows as "45:00" with seconds but "46" without them.
	/// </summary>
	[Theory]
	[InlineData(2249, false, false, true, "44:58")]
	[InlineData(2300, false, false, true, "46:00")]
	[InlineData(2350, false, false, true, "45:00")]
	[InlineData(2350, false, false, false, "46")]
	[InlineData(4800, true, false, true, "90:00")]
	[InlineData(6400, true, true, true, "120:00")]
	public void Match_ClockAddsInjuryTimeToEachPeriod(int turn, bool extended, bool penalty, bool withSeconds, string expected)
	{
		MatchData data = new MatchData("u1");
		data.injuryTime = new List<int> { 100, 200, 50, 50, 0 };
		data.extended = extended;
		data.penalty = penalty;

		Assert.Equal(expected, UtilMatch.GetMatchTime(data, turn, withSeconds));
	}

	/// <summary>
	/// Each case sits on the lower edge of its band, and 3.99 sits just below the first edge. A
	/// comparison off by one boundary would move a case into the neighbouring band.
	/// </summary>
	[Theory]
	[InlineData(3.99, "red")]
	[InlineData(4.0, "yellow")]
	[InlineData(6.0, "white")]
	[InlineData(8.0, "green")]
	[InlineData(10.0, "blue")]
	public void Match_RatingColourBands(double rating, string band)
	{
		MatchData data = new MatchData("u1");
		// Expected colours are read from the same MatchData, so the case checks which band is
		// chosen, not the colour values themselves.
		Dictionary<string, Color> colours = new Dictionary<string, Color>
		{
			{ "red", data.colorRatingRed }, { "yellow", data.colorRatingYellow }, { "white", data.colorRatingWhite },
			{ "green", data.colorRatingGreen }, { "blue", data.colorRatingBlue },
		};

		Assert.Equal(colours[band], UtilMatch.GetRatingColorBase(rating, data));
	}
}

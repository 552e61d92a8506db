/*
 * Holds one match's state for display. The constructor sets 16-slot mappings and palette colors.
 * parseFSM fills the fields from newline-separated text in which each line index holds one fixed
 * JSON value or number. secondInitialization then derives the user's side codes and kit colors
 * from the parsed clubs and lineups. Movement and position lines are streamed through a
 * JsonTextReader into jagged arrays indexed by player, move or turn, and x or y, rather than
 * deserialized whole.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public class MatchData {
	/// <summary>
	/// Stays -1 until parseFSM starts. parseFSM sets it to each step's number before that step
	/// runs, so after an exception it names the failed step. It equals SEQUENCE_COUNT only once
	/// every step has finished.
	/// </summary>
	public int processSequence = -1;
	public const string NONE_CODE = "NONE";
	public const string HOME_CODE = "HOME";
	public const string AWAY_CODE = "AWAY";
	public const int SEQUENCE_COUNT = 37;

	//==============================================================================================
	// Constructor
	//==============================================================================================
	public MatchData(string playerUserId) {
		// The palette is copied here; kit colors stay unset until secondInitialization.
		baseColorInit();
		
		this.userId = playerUserId;
		// Becomes true in parseFSM once end data, injury time, names, lineups and mom are parsed.
		endPackage = false;
		
		memberIndexHome = new int[16];
		memberIndexAway = new int[16];
		
		injuryStateHome = new bool[16];
		injuryStateAway = new bool[16];
		
		cardStateHome = new bool[16];
		cardStateAway = new bool[16];

		// Slot i starts mapped to position i, with all injury and card flags off;
		// CutsceneData.getAvailablePlayer reads these mappings.
		for(int i = 0; i < 16; i++) {
			memberIndexHome[i] = i;
			memberIndexAway[i] = i;
			
			injuryStateHome[i] = false;
			injuryStateAway[i] = false;
			
			cardStateHome[i] = false;
			cardStateAway[i] = false;
		}
	}

	public void baseColorInit() {
		// Color is a struct, so later edits to these fields leave UtilColor unchanged.
		UtilColor baseColor = UtilColor.GetInstance ();

		this.colorGeneral = baseColor.colorMatchGeneral;
		this.colorGeneralNumber = baseColor.colorMatchGeneralNumber;
		this.colorEnable = baseColor.colorMatchEnable;
		this.colorDisable = baseColor.colorMatchDisable;
		
		this.colorRatingRed = baseColor.colorMatchRatingRed;
		this.colorRatingYellow = baseColor.colorMatchRatingYellow;
		this.colorRatingWhite = baseColor.colorMatchRatingWhite;
		this.colorRatingGreen = baseColor.colorMatchRatingGreen;
		this.colorRatingBlue = baseColor.colorMatchRatingBlue;
		this.colorRatingTitleRed = baseColor.colorMatchRatingTitleRed;
		this.colorRatingTitleYellow = baseColor.colorMatchRatingTitleYellow;
		this.colorRatingTitleWhite = baseColor.colorMatchRatingTitleWhite;
		this.colorRatingTitleGreen = baseColor.colorMatchRatingTitleGreen;
		this.colorRatingTitleBlue = baseColor.colorMatchRatingTitleBlue;
		
		this.colorConditionRed = baseColor.colorMatchConditionRed;
		this.colorConditionOrange = baseColor.colorMatchConditionOrange;
		this.colorConditionYellow = baseColor.colorMatchConditionYellow;
		this.colorConditionGreen = baseColor.colorMatchConditionGreen;

		this.colorRatingBtmRed = baseColor.colorMatchRatingBtmRed;
		this.colorRatingTopRed = baseColor.colorMatchRatingTopRed;
		this.colorRatingBtmYellow = baseColor.colorMatchRatingBtmYellow;
		this.colorRatingTopYellow = baseColor.colorMatchRatingTopYellow;
		this.colorRatingBtmWhite = baseColor.colorMatchRatingBtmWhite;
		this.colorRatingTopWhite = baseColor.colorMatchRatingTopWhite;
		this.colorRatingBtmGreen = baseColor.colorMatchRatingBtmGreen;
		this.colorRatingTopGreen = baseColor.colorMatchRatingTopGreen;
		this.colorRatingBtmBlue = baseColor.colorMatchRatingBtmBlue;
		this.colorRatingTopBlue = baseColor.colorMatchRatingTopBlue;
	}

	/// <summary>
	/// Must run after parseFSM, because it reads both clubs and both lineups. personalId comes from
	/// club membership and clubId from the lineups, so a member left out of the lineup gets a side
	/// personalId but a clubId of NONE_CODE. Home is checked first in both cases.
	/// </summary>
	public void secondInitialization() {
		if(clubHome.members.Contains(userId)) {
			personalId = HOME_CODE;
		} else if(clubAway.members.Contains(userId)) {
			personalId = AWAY_CODE;
		} else {
			personalId = NONE_CODE;
		}
		
		if(lineupHome.Contains(userId)) {
			clubId = HOME_CODE;
		} else if(lineupAway.Contains(userId)) {
			clubId = AWAY_CODE;
		} else {
			clubId = NONE_CODE;
		}
		
		// Each kit color takes the first three array entries as red, green and blue; Unity's
		// three-argument Color sets alpha to 1.
		colorShirtHome = new Color( clubHome.shirtColor[0], clubHome.shirtColor[1], clubHome.shirtColor[2]);
		colorShortHome = new Color( clubHome.shortColor[0], clubHome.shortColor[1], clubHome.shortColor[2]);
		colorNumberHome = new Color( clubHome.numberColor[0], clubHome.numberColor[1], clubHome.numberColor[2]);
		
		colorShirtAway = new Color( clubAway.shirtColor[0], clubAway.shirtColor[1], clubAway.shirtColor[2]);
		colorShortAway = new Color( clubAway.shortColor[0], clubAway.shortColor[1], clubAway.shortColor[2]);
		colorNumberAway = new Color( clubAway.numberColor[0], clubAway.numberColor[1], clubAway.numberColor[2]);
		
		colorShirtHomeKeeper = new Color( clubHome.shirtGKP[0], clubHome.shirtGKP[1], clubHome.shirtGKP[2]);
		colorNumberHomeKeeper = new Color( clubHome.numberGKP[0], clubHome.numberGKP[1], clubHome.numberGKP[2]);
		
		colorShirtAwayKeeper = new Color( clubAway.shirtGKP[0], clubAway.shirtGKP[1], clubAway.shirtGKP[2]);
		colorNumberAwayKeeper = new Color( clubAway.numberGKP[0], clubAway.numberGKP[1], clubAway.numberGKP[2]);
	}

	//==============================================================================================
	// Instantiation
	//==============================================================================================

	public void parseFSM(string textData) {
		// Splitting on '\n' must yield at least 37 lines, indexes 0 to 36, each in its fixed
		// place. Every line is set to null once parsed, and textData too, so those strings are no
		// longer referenced here.
		processSequence = 0;
		string[] rawData = textData.Split('\n');
		textData = null;

		//-basic json string
		processSequence = 1;
		// endPackage turns true after the first seven steps, so the end-summary fields stay filled
		// even if a later step throws.
		endData = JsonConvert.DeserializeObject<BaseMatchData.MatchEndData>(rawData[18]);
		rawData[18] = null;
		
		processSequence = 2;
		injuryTime = JsonConvert.DeserializeObject<List<int>>(rawData[11]);
		rawData[11] = null;
		// injuryTime gains one entry per period boundary in the order noted at its field. More
		// than 2 entries means extra time was reached and more than 4 means penalties; for
		// example, 5 entries set both flags.
		this.extended = injuryTime.Count>2 ? true : false;
		this.penalty = injuryTime.Count>4 ? true : false;

		processSequence = 3;
		matchNameHome = JsonConvert.DeserializeObject<List<string>>(rawData[2]);
		rawData[2] = null;
		
		processSequence = 4;
		matchNameAway = JsonConvert.DeserializeObject<List<string>>(rawData[3]);
		rawData[3] = null;
		
		processSequence = 5;
		lineupHome = JsonConvert.DeserializeObject<List<string>>(rawData[20]);
		rawData[20] = null;
		
		processSequence = 6;
		lineupAway = JsonConvert.DeserializeObject<List<string>>(rawData[21]);
		rawData[21] = null;

		processSequence = 7;
		mom = rawData[25];
		rawData[25] = null;
		
		endPackage = true;

		processSequence = 8;
		clubHome = JsonConvert.DeserializeObject<BaseMatchData.MatchClubData>(rawData[0]);
		rawData[0] = null;

		processSequence = 9;
		clubAway = JsonConvert.DeserializeObject<BaseMatchData.MatchClubData>(rawData[1]);
		rawData[1] = null;

		processSequence = 10;
		subsHome = JsonConvert.DeserializeObject<List<BaseMatchData.MatchSubsData>>(rawData[4]);
		rawData[4] = null;

		processSequence = 11;
		subsAway = JsonConvert.DeserializeObject<List<BaseMatchData.MatchSubsData>>(rawData[5]);
		rawData[5] = null;

		processSequence = 12;
		scenarioData = JsonConvert.DeserializeObject<List<BaseMatchData.MatchScenarioData>>(rawData[9]);
		rawData[9] = null;

		processSequence = 13;
		statisticData = JsonConvert.DeserializeObject<List<BaseMatchData.MatchStatisticData>>(rawData[10]);
		rawData[10] = null;

		processSequence = 14;
		compDetail = JsonConvert.DeserializeObject<BaseMatchData.MatchCompDetail>(rawData[15]);
		rawData[15] = null;

		processSequence = 15;
		shirtNumberHome = JsonConvert.DeserializeObject<List<int>>(rawData[16]);
		rawData[16] = null;
		
		processSequence = 16;
		shirtNumberAway = JsonConvert.DeserializeObject<List<int>>(rawData[17]);
		rawData[17] = null;

		processSequence = 17;
		ratingData = JsonConvert.DeserializeObject<List<BaseMatchData.MatchRatingData>>(rawData[22]);
		rawData[22] = null;

		processSequence = 18;
		conditionData = JsonConvert.DeserializeObject<List<BaseMatchData.MatchConditionData>>(rawData[23]);
		rawData[23] = null;

		processSequence = 19;
		matchDate = rawData[24];
		rawData[24] = null;

		processSequence = 20;
		matchField = JsonConvert.DeserializeObject<BaseMatchData.MatchFieldData>(rawData[26]);
		rawData[26] = null;

		processSequence = 21;
		// A literal "[]" becomes an empty dictionary, because a JSON array can't deserialize into
		// a Dictionary.
		if(rawData[27] != "[]") {
			playerInjuryHome = JsonConvert.DeserializeObject<Dictionary<string, int>>(rawData[27]);
		} else {
			playerInjuryHome = new Dictionary<string, int>();
		}
		rawData[27] = null;

		processSequence = 22;
		if(rawData[28] != "[]") {
			playerInjuryAway = JsonConvert.DeserializeObject<Dictionary<string, int>>(rawData[28]);
		} else {
			playerInjuryAway = new Dictionary<string, int>();			
		}
		rawData[28] = null;

		processSequence = 23;
		sceneData = JsonConvert.DeserializeObject<List<BaseMatchData.MatchSceneData>>(rawData[29]);
		rawData[29] = null;

		processSequence = 24;
		// int.Parse throws on a non-numeric line, leaving processSequence at this step.
		rewardTime = int.Parse(rawData[30]);
		rawData[30] = null;
		
		processSequence = 25;
		matchReward = JsonConvert.DeserializeObject<BaseMatchData.MatchReward>(rawData[31]);
		rawData[31] = null;
		
		processSequence = 26;
		homeVisual = JsonConvert.DeserializeObject<List<BaseMatchData.MatchPlayerVisual>>(rawData[32]);
		rawData[32] = null;
		
		processSequence = 27;
		awayVisual = JsonConvert.DeserializeObject<List<BaseMatchData.MatchPlayerVisual>>(rawData[33]);
		rawData[33] = null;
		
		processSequence = 28;
		sceneRandomCode = int.Parse(rawData[34]);
		rawData[34] = null;

		processSequence = 29;
		shirtNameHome = JsonConvert.DeserializeObject<List<string>>(rawData[35]);
		rawData[35] = null;
		
		processSequence = 30;
		shirtNameAway = JsonConvert.DeserializeObject<List<string>>(rawData[36]);
		rawData[36] = null;
		
		//-movement json string, used mostly real-time
		processSequence = 31;
		// Each side's line is an array of 11 per-player move arrays, with a state array of equal
		// length for each player.
		parseClubMoveData(rawData[12], out dataHome, out dataHomeState);
		rawData[12] = null;
		
		processSequence = 32;
		parseClubMoveData(rawData[13], out dataAway, out dataAwayState);
		rawData[13] = null;
		
		processSequence = 33;
		parseBallMoveData(rawData[14], out dataBall, out dataBallState);
		rawData[14] = null;
		// maxTurn is the ball's move count. It must be set before the position steps, which size
		// their arrays by it.
		maxTurn = dataBall.Length;
		
		//-position player json string, used to clear error on connection lost
		processSequence = 34;
		// Position lines are objects keyed by turn number, expanded to maxTurn entries with null
		// wherever a turn has no saved position.
		parseClubPosData(rawData[6], maxTurn, out posHome);
		rawData[6] = null;
		
		processSequence = 35;
		parseClubPosData(rawData[7], maxTurn, out posAway);
		rawData[7] = null;
		
		processSequence = 36;
		parseBallPosData(rawData[8], maxTurn, out posBall);
		rawData[8] = null;
		
		processSequence = SEQUENCE_COUNT;
		UnityEngine.Debug.Log("FSM Parse Completed");
	}

	/// <summary>
	/// Consumes the outer '[' and then has parseMoveData read 11 player arrays in sequence from the
	/// same reader. Returns false if the first token isn't an array or any player fails; slots
	/// after a failed player stay null.
	/// </summary>
	private bool parseClubMoveData(string json, out float[][][] dataMove, out int[][] dataState) {
		dataMove = new float[11][][];
		dataState = new int[11][];
		JsonTextReader reader = new JsonTextReader (new StringReader (json));
		reader.Read ();
		if(reader.TokenType == JsonToken.StartArray) {
			for(int i = 0; i < 11; i++) {
				bool success = parseMoveData(reader, out dataMove[i], out dataState[i]);
				if(!success) {
					reader.Close();
					return false;
				}
			}
			reader.Close();
			return true;
		} else {
			reader.Close();
			return false;
		}
	}

	/// <summary>
	/// The same outer walk, over 11 position objects.
	/// </summary>
	private bool parseClubPosData(string json, int totalTurn, out float[][][] dataPos) {
		dataPos = new float[11][][];
		JsonTextReader reader = new JsonTextReader (new StringReader (json));
		reader.Read ();
		if(reader.TokenType == JsonToken.StartArray) {
			for(int i = 0; i < 11; i++) {
				bool success = parsePosData(reader, totalTurn, out dataPos[i]);
				if(!success) {
					reader.Close();
					return false;
				}
			}
			reader.Close();
			return true;
		} else {
			reader.Close();
			return false;
		}
	}

	/// <summary>
	/// The ball line is a single move array, so parseMoveData's first Read meets its opening '['.
	/// </summary>
	private bool parseBallMoveData(string json, out float[][] dataMove, out int[] dataState) {
		JsonTextReader reader = new JsonTextReader (new StringReader (json));
		bool success = parseMoveData(reader, out dataMove, out dataState);
		reader.Close();
		return success;
	}

	private bool parseBallPosData(string json, int totalTurn, out float[][] dataPos) {
		JsonTextReader reader = new JsonTextReader (new StringReader (json));
		bool success = parsePosData(reader, totalTurn, out dataPos);
		reader.Close();
		return success;
	}

	/// <summary>
	/// Reads one array whose items are either an [x, y] pair, stored with state 2, or a bare
	/// integer state, stored with a null move. The opening '[' sets start and its closing ']' ends
	/// the loop. Any other token returns false with null outputs. Example: [[1.5,2],3,[4,5]] gives
	/// moves {[1.5,2], null, [4,5]} and states {2, 3, 2}.
	/// </summary>
	private bool parseMoveData(JsonTextReader reader, out float[][] dataMove, out int[] dataState) {
		List<float[]> moveList = new List<float[]>();
		List<int> stateList = new List<int>();

		bool start = false;
		bool waiting = true;
		while(waiting && reader.Read ()) {
			if(reader.TokenType == JsonToken.StartArray) {
				if(!start) {
					start = true;
				} else {
					//parse x and y
					reader.Read();
					float x = getFloatValue(reader);
					reader.Read();
					float y = getFloatValue(reader);
					// This third Read consumes the pair's ']' so the loop's next Read sees the
					// following item.
					reader.Read();
					moveList.Add(new float[]{x, y});
					stateList.Add(2);
				}
			} else if(start && reader.TokenType == JsonToken.Integer) {
				moveList.Add(null);
				stateList.Add((int)(long)reader.Value);
			} else if(start && reader.TokenType == JsonToken.EndArray) {
				start = false;
				waiting = false;
			} else {
				dataMove = null;
				dataState = null;
				return false;
			}
		}

		int moveLength = moveList.Count;
		dataMove = new float[moveLength][];
		dataState = new int[moveLength];
		for(int i = 0; i < moveLength; i++) {
			// A bare integer 2 also gets state 2, but its move stays null.
			if(stateList[i] == 2) {
				dataMove[i] = moveList[i];
			}
			dataState[i] = stateList[i];
		}
		
		return true;
	}

	/// <summary>
	/// Reads one object mapping turn numbers to [x, y] pairs. A property name is held until its
	/// pair is read, and the closing '}' ends the loop. An array with no pending name, or any other
	/// token, returns false with null output. A repeated key makes Dictionary.Add throw.
	/// </summary>
	private bool parsePosData(JsonTextReader reader, int totalTurn, out float[][] dataPos) {
		Dictionary<string, float[]> rawPosData = new Dictionary<string, float[]>();

		bool start = false;
		bool waiting = true;
		string currentIndex = string.Empty;
		while(waiting && reader.Read ()) {
			if(reader.TokenType == JsonToken.StartObject) {
				if(!start) {
					start = true;
				}
			} else if (currentIndex != string.Empty && reader.TokenType == JsonToken.StartArray) {
				//parse x and y
				reader.Read();
				float x = getFloatValue(reader);
				reader.Read();
				float y = getFloatValue(reader);
				reader.Read();
				rawPosData.Add(currentIndex, new float[]{x, y});
				currentIndex = string.Empty;
			} else if(reader.TokenType == JsonToken.PropertyName) {
				currentIndex = (string)reader.Value;
			} else if(start && reader.TokenType == JsonToken.EndObject) {
				start = false;
				waiting = false;
			} else {
				dataPos = null;
				return false;
			}
		}

		// Keys are looked up as "0" to totalTurn-1, so other keys are ignored and missing turns
		// stay null. Example: {"0":[1,2],"5":[3,4]} with totalTurn 6 fills entries 0 and 5 only.
		dataPos = new float[totalTurn][];
		for(int i = 0; i < totalTurn; i++) {
			if(rawPosData.ContainsKey(i.ToString())) {
				dataPos[i] = rawPosData[i.ToString()];
			}
		}

		return true;
	}

	/// <summary>
	/// JsonTextReader yields integers as boxed long and decimals as boxed double, so each is
	/// unboxed to its own type before becoming float. Any other token throws, and parseFSM doesn't
	/// catch it.
	/// </summary>
	private float getFloatValue(JsonTextReader reader) {
		if(reader.TokenType == JsonToken.Integer) {
			return (long)reader.Value;
		} else if(reader.TokenType == JsonToken.Float) {
			return (float)(double)reader.Value;
		} else {
			throw new Exception("JsonReader : Invalid Float Token [" + reader.TokenType + "][" + reader.ValueType + "]");
		}
	}

	//==============================================================================================
	// Model Function
	//==============================================================================================
	
	//output[0] = lineup index
	//output[1] = club index(home/away)
	//if not found output[0] & [1] set to -1
	public int[] getActivePlayerIndex() {
		// The home lineup is searched first, so a userId in both lineups reports home.
		int lineupIdx = lineupHome.IndexOf (userId);
		int clubIdx = -1;
		if(lineupIdx != -1) {
			clubIdx = 0;
		} else {
			lineupIdx = lineupAway.IndexOf (userId);
			if(lineupIdx != -1) {
				clubIdx = 1;
			}
		}
		return new int[]{ lineupIdx, clubIdx };
	}

	/// <summary>
	/// clubIdx 0 means home and any other value means away; memberIdx must be a valid index of that
	/// lineup.
	/// </summary>
	public bool isActivePlayer(int clubIdx, int memberIdx) {
		if(clubIdx == 0) {
			return lineupHome[memberIdx].Equals(userId);
		} else {
			return lineupAway[memberIdx].Equals(userId);
		}
	}
	
	//clubIdx: 0-home, 1-away
	//kancingIdx: 0-15
	public bool isActivePlayer2(int clubIdx, int kancingIdx) {
		// The lineup position comes from UtilGeneral.GetArrayIndex over that side's memberIndex
		// array. -1 returns false; any other result indexes the lineup. A clubIdx other than 0
		// counts as away.
		if(clubIdx == 0) {
			int lineup = UtilGeneral.GetArrayIndex<int>(memberIndexHome, kancingIdx);
			if(lineup == -1) return false;
			return lineupHome[lineup].Equals(userId);
		} else {
			int lineup = UtilGeneral.GetArrayIndex<int>(memberIndexAway, kancingIdx);
			if(lineup == -1) return false;
			return lineupAway[lineup].Equals(userId);
		}
	}

	/// <summary>
	/// Returns 0 home, 1 away, -1 draw, with goals deciding before penalties. For example, 2-2 with
	/// penalties 4-3 gives 0, and 1-1 with 0-0 gives -1.
	/// </summary>
	public int getEndWinnerIndex() {
		if(endData.scoreHome > endData.scoreAway) {
			return 0;
		} else if(endData.scoreHome < endData.scoreAway){
			return 1;
		} else if(endData.penaltyHome > endData.penaltyAway) {
			return 0;
		} else if(endData.penaltyHome < endData.penaltyAway) {
			return 1;
		} else {
			return -1;
		}
	}

	public BaseMatchData.MatchClubData clubHome;
	public BaseMatchData.MatchClubData clubAway;
	
	public List<string> matchNameHome;
	public List<string> matchNameAway;

	public List<BaseMatchData.MatchSubsData> subsHome;
	public List<BaseMatchData.MatchSubsData> subsAway;

	//used at connection lost, get player position based on turn
	public float[][][] posHome;
	public float[][][] posAway;
	public float[][] posBall;
	
	//used when seeing event and today's summary
	public List<BaseMatchData.MatchScenarioData> scenarioData;
	public List<BaseMatchData.MatchStatisticData> statisticData;
	
	//will be added on simulation, 0 on halftime, 1 on fulltime, 2 on extended halftime, 3 on extended fulltime, 4 on penalty start
	public List<int> injuryTime;
	
	//the data
	public float[][][] dataHome;
	public int[][] dataHomeState;
	
	public float[][][] dataAway;
	public int[][] dataAwayState;
	
	/// <summary>
	/// Same layout without the player index; its length sets maxTurn.
	/// </summary>
	public float[][] dataBall;
	public int[] dataBallState;
	
	//used when seeing competition information
	public BaseMatchData.MatchCompDetail compDetail;
	
	//for post game play
	public List<int> shirtNumberHome;
	public List<int> shirtNumberAway;
	public BaseMatchData.MatchEndData endData;
	
	public List<string> lineupHome;
	public List<string> lineupAway;

	//rating data for post game summary
	public List<BaseMatchData.MatchRatingData> ratingData;
	
	//for back to field; condition progress bar
	public List<BaseMatchData.MatchConditionData> conditionData;
	
	//match information
	public string matchDate;
	public string mom;
	public BaseMatchData.MatchFieldData matchField;
	
	public Dictionary<string, int> playerInjuryHome;
	public Dictionary<string, int> playerInjuryAway;
	
	public List<BaseMatchData.MatchSceneData> sceneData;
	public int rewardTime;
	public BaseMatchData.MatchReward matchReward;
	
	public List<BaseMatchData.MatchPlayerVisual> homeVisual;
	public List<BaseMatchData.MatchPlayerVisual> awayVisual;
	
	public int sceneRandomCode;
	
	public List<string> shirtNameHome;
	public List<string> shirtNameAway;
	
	public string userId;
	/// <summary>
	/// Hold HOME_CODE, AWAY_CODE or NONE_CODE after secondInitialization; CutsceneData compares
	/// clubId with scene data.
	/// </summary>
	public string clubId;
	public string personalId;
	
	//for cutscene 3d
	public int[] memberIndexHome;
	public int[] memberIndexAway;

	//injury list for cutscene 3d
	public bool[] injuryStateHome;
	public bool[] injuryStateAway;

	//card(YELLOW AND RED) state for cutscene 3d
	public bool[] cardStateHome;
	public bool[] cardStateAway;

	public Color colorGeneral;
	public Color colorGeneralNumber;
	public Color colorShirtHome;
	public Color colorShortHome;
	public Color colorNumberHome;
	public Color colorShirtAway;
	public Color colorShortAway;
	public Color colorNumberAway;
	public Color colorShirtHomeKeeper;
	public Color colorNumberHomeKeeper;
	public Color colorShirtAwayKeeper;
	public Color colorNumberAwayKeeper;
	public Color colorEnable;
	public Color colorDisable;
	public Color colorRatingRed;
	public Color colorRatingYellow;
	public Color colorRatingWhite;
	public Color colorRatingGreen;
	public Color colorRatingBlue;
	public Color colorRatingTitleRed;
	public Color colorRatingTitleYellow;
	public Color colorRatingTitleWhite;
	public Color colorRatingTitleGreen;
	public Color colorRatingTitleBlue;
	public Color colorRatingBtmRed;
	public Color colorRatingTopRed;
	public Color colorRatingBtmYellow;
	public Color colorRatingTopYellow;
	public Color colorRatingBtmWhite;
	public Color colorRatingTopWhite;
	public Color colorRatingBtmGreen;
	public Color colorRatingTopGreen;
	public Color colorRatingBtmBlue;
	public Color colorRatingTopBlue;
	public Color colorConditionRed;
	public Color colorConditionOrange;
	public Color colorConditionYellow;
	public Color colorConditionGreen;

    /// <summary>
    /// Equals dataBall's length and sizes the turn dimension of every position array.
    /// </summary>
    public int maxTurn;
    public bool extended, penalty;

    public bool endPackage;
}

/*
 * Holds the live state of a match view: token positions for 11 home and 11 away slots plus the
 * ball, the score, the penalty score, the round and the clock text. It pushes that state onto
 * header labels and field buttons. The constructor seeds positions from the first entry of each
 * MatchData position track. bindView must run before any other method that touches the UI, because
 * it caches the labels, token GameObjects, spare substitute buttons and highlight that those
 * methods dereference. Event methods such as setSubsHome, redCard, substitution, setTime and
 * endMatch then change the token views and also write MatchData's memberIndex arrays.
 */
using UnityEngine;

public class MatchField
{
	/// <summary>
	/// Applied only in updateKancingPosition; bindView places tokens at the unscaled positions. For
	/// example, a stored x of 100 becomes 128.8.
	/// </summary>
	private const float FIELD_SCALE = 1.288f;
	
	/// <summary>
	/// Shared with the caller; redCard and substitution write its memberIndexHome and
	/// memberIndexAway arrays in place.
	/// </summary>
	private MatchData data;
	
	public Vector3[] positionHome;
	public Vector3[] positionAway;
	public Vector3 positionBall;
	
	public float[][] currMoveHome;
	public float[][] currMoveAway;
	public float[] currMoveBall;
	
	private int scoreHome;
	private int scoreAway;
	private int penaltyScoreHome;
	private int penaltyScoreAway;
	/// <summary>
	/// Ranges from 1 to 5. setTime and endMatch set it, and round 5 is the stage at which the
	/// penalty block is shown.
	/// </summary>
	private int round;
	private string time;
	
	private UILabel scoreLabel;
	private UILabel roundLabel;
	private UILabel timeLabel;
	private UILabel penaltyHomeLabel;
	private UILabel penaltyAwayLabel;
	
	/// <summary>
	/// Indexed by lineup slot 0–10. redCard can swap two entries, so after a red card an index
	/// names a slot, not the button it started with.
	/// </summary>
	public GameObject[] kancingHome;
	public GameObject[] kancingAway;
	private GameObject kancingBall;
	
	private Transform highlightObject;
	private GameObject penaltyObject;
	
	/// <summary>
	/// Three spare buttons, content entries 11–13, that are shown for incoming substitutes.
	/// subsCountHome and subsCountAway give the next free spare.
	/// </summary>
	private GameObject[] subsObjectHome;
	private GameObject[] subsObjectAway;
	private int subsCountHome;
	private int subsCountAway;
	
	/// <summary>
	/// Guards updateKancingPosition so the scaled positions are applied once until a caller clears
	/// it. binded turns true only at the end of bindView.
	/// </summary>
	public bool positionUpdated;
	public bool binded;
	
	public MatchField (MatchData mData)
	{
		data = mData;
		
		binded = false;
		positionUpdated = false;
		
		scoreHome = 0;
		scoreAway = 0;
		round = 1;
		time = "00:00";
		
		positionHome = new Vector3[11];
		positionAway = new Vector3[11];
		
		currMoveHome = new float[11][];
		currMoveAway = new float[11][];
		
		positionHome = new Vector3[11];
		positionAway = new Vector3[11];
		
		currMoveHome = new float[11][];
		currMoveAway = new float[11][];
		
		kancingHome = new GameObject[11];
		kancingAway = new GameObject[11];
		
		subsCountHome = 0;
		subsCountAway = 0;
		
		// Each track's entry [0] supplies x and y, and z is fixed at 0. Both lineups must hold at
		// least 11 tracks or this loop throws.
		for(int i = 0 ; i < 11 ; i++)
		{
			positionHome[i] = new Vector3(data.posHome[i][0][0], data.posHome[i][0][1], 0);
			positionAway[i] = new Vector3(data.posAway[i][0][0], data.posAway[i][0][1], 0);
			
			currMoveHome[i] = new float[2];
			currMoveAway[i] = new float[2];
		}
		
		positionBall = new Vector3(data.posBall[0][0], data.posBall[0][1], 0);
		currMoveBall = new float[2];
	}
	
	/// <summary>
	/// Caches the header labels, styles both clubs, configures the 11 field tokens and 3 spares per
	/// side, places the ball and then renders the initial labels. No method that updates the UI can
	/// run before this one.
	/// </summary>
	public void bindView(MatchHeaderView header, MatchContentView content)
	{
		scoreLabel = header.labelScore;
		roundLabel = header.labelRound;
		timeLabel = header.labelTime;
		penaltyObject = header.penaltyObject;
		penaltyHomeLabel = header.labelPenaltyHome;
		penaltyAwayLabel = header.labelPenaltyAway;
		
		header.logoClubHome.loadTexture("logo_" + data.clubHome.clubId);
		header.labelClubHome.text = data.clubHome.clubName;
		header.spriteBackgroundHome.color = data.colorShirtHome;
		header.spriteForeground1Home.color = data.colorShortHome;
		header.spriteForeground2Home.color = data.colorShortHome;
		
		header.logoClubAway.loadTexture("logo_" + data.clubAway.clubId);
		header.labelClubAway.text = data.clubAway.clubName;
		header.spriteBackgroundAway.color = data.colorShirtAway;
		header.spriteForeground1Away.color = data.colorShortAway;
		header.spriteForeground2Away.color = data.colorShortAway;
		
		highlightObject = content.buttonHighlight;
		
		content.textureField.loadTexture("match_bg_" + data.matchField.bg);
		
		// An empty pattern hides the texture instead of loading a key with nothing after the
		// prefix.
		if (string.IsNullOrEmpty(data.matchField.pattern))
		{
			content.texturePattern.currTexture.enabled = false;
		}
		else
		{
			content.texturePattern.currTexture.enabled = true;
			content.texturePattern.loadTexture("match_pattern_" + data.matchField.pattern);
		}
		
		for(int i = 0 ; i < 11 ; i++)
		{
			MatchButtonsView buttonHome = content.buttonsHome[i].GetComponent<MatchButtonsView>();
			buttonHome.iconInjury.SetActive(data.playerInjuryHome.ContainsKey(data.lineupHome[i]));
			buttonHome.iconSubsIn.SetActive(false);
			buttonHome.iconSubsOut.SetActive(false);
			// Slot 0 takes the keeper shirt and number colours; every other slot takes the
			// outfield colours.
			buttonHome.spriteShirt.color = (i != 0 ? data.colorShirtHome : data.colorShirtHomeKeeper);
			buttonHome.spriteShorts.color = data.colorShortHome;
			buttonHome.labelNumber.color = (i != 0 ? data.colorNumberHome : data.colorNumberHomeKeeper);
			buttonHome.labelNumber.text = UtilTextFormat.FormatNumber(data.shirtNumberHome[i]);
			buttonHome.spriteShadow.spriteName = "icon_kancing_shadow_" + data.matchField.shadow;
			buttonHome.transform.localPosition = positionHome[i];
			kancingHome[i] = buttonHome.gameObject;
			
			MatchButtonsView buttonAway = content.buttonsAway[i].GetComponent<MatchButtonsView>();
			buttonAway.iconInjury.SetActive(data.playerInjuryAway.ContainsKey(data.lineupAway[i]));
			buttonAway.iconSubsIn.SetActive(false);
			buttonAway.iconSubsOut.SetActive(false);
			buttonAway.spriteShirt.color = (i != 0 ? data.colorShirtAway : data.colorShirtAwayKeeper);
			buttonAway.spriteShorts.color = data.colorShortAway;
			buttonAway.labelNumber.color = (i != 0 ? data.colorNumberAway : data.colorNumberAwayKeeper);
			buttonAway.labelNumber.text = UtilTextFormat.FormatNumber(data.shirtNumberAway[i]);
			buttonAway.spriteShadow.spriteName = "icon_kancing_shadow_" + data.matchField.shadow;
			buttonAway.transform.localPosition = positionAway[i];
			kancingAway[i] = buttonAway.gameObject;
			
			// Highlights the token whose lineup entry equals the user id, checking home before
			// away. If no slot matches, the highlight is left as it was.
			if (data.lineupHome[i].Equals(data.userId))
			{
				setHighlight(buttonHome.transform);
			}
			else if(data.lineupAway[i].Equals(data.userId))
			{
				setHighlight(buttonAway.transform);
			}
			
			buttonHome = null;
			buttonAway = null;
		}
		
		subsObjectHome = new GameObject[3];
		subsObjectAway = new GameObject[3];
		
		// Spares start hidden, and they always use outfield colours, even when the substitute is a
		// keeper.
		for(int i = 0 ; i < 3 ; i++)
		{
			MatchButtonsView buttonHome = content.buttonsHome[i + 11].GetComponent<MatchButtonsView>();
			buttonHome.gameObject.SetActive(false);
			buttonHome.iconInjury.SetActive(false);
			buttonHome.iconSubsIn.SetActive(false);
			buttonHome.iconSubsOut.SetActive(false);
			buttonHome.spriteShirt.color = data.colorShirtHome;
			buttonHome.spriteShorts.color = data.colorShortHome;
			buttonHome.labelNumber.color = data.colorNumberHome;
			buttonHome.spriteShadow.spriteName = "icon_kancing_shadow_" + data.matchField.shadow;
			subsObjectHome[i] = buttonHome.gameObject;
			
			MatchButtonsView buttonAway = content.buttonsAway[i + 11].GetComponent<MatchButtonsView>();
			buttonAway.gameObject.SetActive(false);
			buttonAway.iconInjury.SetActive(false);
			buttonAway.iconSubsIn.SetActive(false);
			buttonAway.iconSubsOut.SetActive(false);
			buttonAway.spriteShirt.color = data.colorShirtAway;
			buttonAway.spriteShorts.color = data.colorShortAway;
			buttonAway.labelNumber.color = data.colorNumberAway;
			buttonAway.spriteShadow.spriteName = "icon_kancing_shadow_" + data.matchField.shadow;
			subsObjectAway[i] = buttonAway.gameObject;
			
			buttonHome = null;
			buttonAway = null;
		}
		
		kancingBall = content.buttonBall;
		kancingBall.transform.localPosition = positionBall;
		
		// Renders the starting values. round is 1 here, so the penalty block starts hidden.
		updateScore();
		updatePenaltyScore();
		updateRound();
		updateTime();
		toggleBlockPenalty(round == 5);
		
		binded = true;
	}
	
	/// <summary>
	/// Shows the next spare button labelled with the incoming member sData.to, and marks the
	/// outgoing token sData.from. A fourth call before cleanSubs indexes past the three spares and
	/// throws.
	/// </summary>
	public void setSubsHome(BaseMatchData.MatchSubsData sData)
	{
		int index = sData.to;
		
		int i = subsCountHome++;
		MatchButtonsView subs = subsObjectHome[i].GetComponent<MatchButtonsView>();
		subs.labelNumber.text = UtilTextFormat.FormatNumber(data.shirtNumberHome[index]);
		subs.iconInjury.SetActive(data.playerInjuryHome.ContainsKey(data.lineupHome[index]));
		subs.iconSubsIn.SetActive(true);
		subs.gameObject.SetActive(true);
		
		// The first argument 0 selects the home club, matching the 1 used in setSubsAway.
		if (data.isActivePlayer(0, index))
		{
			setHighlight(subs.transform);
		}
		
		kancingHome[sData.from].GetComponent<MatchButtonsView>().iconSubsOut.SetActive(true);
	}
	
	public void setSubsAway(BaseMatchData.MatchSubsData sData)
	{
		int index = sData.to;
		
		int i = subsCountAway++;
		MatchButtonsView subs = subsObjectAway[i].GetComponent<MatchButtonsView>();
		subs.labelNumber.text = UtilTextFormat.FormatNumber(data.shirtNumberAway[index]);
		subs.iconInjury.SetActive(data.playerInjuryAway.ContainsKey(data.lineupAway[index]));
		subs.iconSubsIn.SetActive(true);
		subs.gameObject.SetActive(true);
		
		if (data.isActivePlayer(1, index))
		{
			setHighlight(subs.transform);
		}
		
		kancingAway[sData.from].GetComponent<MatchButtonsView>().iconSubsOut.SetActive(true);
	}
	
	/// <summary>
	/// Hides every spare and resets both counters, so the next setSubs call starts again at spare
	/// 0.
	/// </summary>
	public void cleanSubs()
	{
		for(int i = 0 ; i < 3 ; i++)
		{
			subsObjectHome[i].SetActive(false);
			subsObjectAway[i].SetActive(false);
		}
		
		subsCountHome = 0;
		subsCountAway = 0;
	}
	
	/// <summary>
	/// Reparents the highlight under the token and resets its local offset and scale, so it follows
	/// that token as the token moves.
	/// </summary>
	private void setHighlight(Transform kancing)
	{
		highlightObject.gameObject.SetActive(true);
		highlightObject.parent = kancing;
		highlightObject.localPosition = Vector3.zero;
		highlightObject.localScale = Vector3.one;
	}
	
	public void toggleBlockPenalty(bool active)
	{
		penaltyObject.SetActive(active);
	}
	
	/// <summary>
	/// rData[0] picks the club (0 is home), and rData[1] is the slot whose token is hidden. If
	/// rData[2] is present and not -1, that slot's token swaps array places with the hidden one.
	/// For rData {0,4,9}, token 4 is hidden and kancingHome[4] and [9] are exchanged. memberIndex
	/// at the result for slot 9 is then copied to the entry for slot 4, and the slot 9 entry
	/// becomes -1. Without a partner, only the entry for slot 4 is set to -1.
	/// </summary>
	public void redCard(int[] rData)
	{
		if (rData[0] == 0)
		{
			kancingHome[rData[1]].SetActive(false);
			
			int i = UtilGeneral.GetArrayIndex(data.memberIndexHome, rData[1]);
			
			if (rData.Length > 2 && rData[2] != -1)
			{
				int j = UtilGeneral.GetArrayIndex(data.memberIndexHome, rData[2]);
				
				GameObject temp = kancingHome[rData[1]];
				kancingHome[rData[1]] = kancingHome[rData[2]];
				kancingHome[rData[2]] = temp;
				
				data.memberIndexHome[i] = data.memberIndexHome[j];
				data.memberIndexHome[j] = -1;
			}
			else
			{
				data.memberIndexHome[i] = -1;
			}
		}
		else
		{
			kancingAway[rData[1]].SetActive(false);
			
			int i = UtilGeneral.GetArrayIndex(data.memberIndexAway, rData[1]);
			
			if (rData.Length > 2 && rData[2] != -1)
			{
				int j = UtilGeneral.GetArrayIndex(data.memberIndexAway, rData[2]);
				
				GameObject temp = kancingAway[rData[1]];
				kancingAway[rData[1]] = kancingAway[rData[2]];
				kancingAway[rData[2]] = temp;
				
				data.memberIndexAway[i] = data.memberIndexAway[j];
				data.memberIndexAway[j] = -1;
			}
			else
			{
				data.memberIndexAway[i] = -1;
			}
		}
	}
	
	/// <summary>
	/// Changes only the counter; call updateScore to show it.
	/// </summary>
	public void addScore(int clubIndex)
	{
		if (clubIndex == 0)
		{
			scoreHome++;
		}
		else
		{
			scoreAway++;
		}
	}
	
	public void addPenaltyScore(int clubIndex)
	{
		if (clubIndex == 0)
		{
			penaltyScoreHome++;
		}
		else
		{
			penaltyScoreAway++;
		}
	}
	
	public void updateScore()
	{
		scoreLabel.text = string.Format(Localization.Get("0000 General - Score"), scoreHome, scoreAway);
	}
	
	public void updatePenaltyScore()
	{
		penaltyHomeLabel.text = UtilTextFormat.FormatNumber(penaltyScoreHome);
		penaltyAwayLabel.text = UtilTextFormat.FormatNumber(penaltyScoreAway);
	}
	
	/// <summary>
	/// turn + 1 is compared against the round boundaries, each shifted by the injury time of every
	/// earlier period. With injuryTime {3,2,...} and an extended match, round 3 starts when
	/// turnCheck is 4505. The round changes only when turnCheck hits a boundary exactly, so a
	/// skipped turn leaves the round unchanged.
	/// </summary>
	public void setTime(int turn)
	{
		int turnCheck = turn + 1;

		if (turnCheck == 0)
		{
			round = 1;
			updateRound();
		}
		else if (turnCheck == UtilMatch.TURN_HALF + data.injuryTime[0])
		{
			round = 2;
			updateRound();
		}
		else if (data.extended && turnCheck == 4500 + data.injuryTime[0] + data.injuryTime[1])
		{
			round = 3;
			updateRound();
		}
		else if (data.extended && turnCheck == 5250 + data.injuryTime[0] + data.injuryTime[1] + data.injuryTime[2])
		{
			round = 4;
			updateRound();
		}
		else if (data.penalty && turnCheck == 6000 + data.injuryTime[0] + data.injuryTime[1] + data.injuryTime[2] + data.injuryTime[3])
		{
			round = 5;
			updateRound();
			toggleBlockPenalty(true);
		}
		else if (data.penalty && turnCheck > 6000 + data.injuryTime[0] + data.injuryTime[1] + data.injuryTime[2] + data.injuryTime[3])
		{
			turnCheck = 6000 + data.injuryTime[0] + data.injuryTime[1] + data.injuryTime[2] + data.injuryTime[3];
		}
		
		time = UtilMatch.GetMatchTime(data, turnCheck, true);
		
		updateTime();
	}
	
	private void updateTime()
	{
		timeLabel.text = time;
	}
	
	private void updateRound()
	{
		// The localisation key is built from the round number, for example "1012 Field - Round 3".
		roundLabel.text = Localization.Get(string.Format("1012 Field - Round {0}", round));
	}
	
	/// <summary>
	/// Moves every token and the ball to its stored position times FIELD_SCALE, but only once while
	/// positionUpdated stays false.
	/// </summary>
	public void updateKancingPosition()
	{
		if (!positionUpdated)
		{
			for (int i = 0 ; i < 11 ; i++)
			{
				kancingHome[i].transform.localPosition = positionHome[i] * FIELD_SCALE;
				kancingAway[i].transform.localPosition = positionAway[i] * FIELD_SCALE;
			}
			
			kancingBall.transform.localPosition = positionBall * FIELD_SCALE;
			
			positionUpdated = true;
		}
	}
	
	/// <summary>
	/// injuryData[0] picks the club, and injuryData[1] picks the token slot.
	/// </summary>
	public void addInjuryMark(int[] injuryData)
	{
		if (injuryData[0] == 0)
		{
			kancingHome[injuryData[1]].GetComponent<MatchButtonsView>().iconInjury.SetActive(true);
		}
		else
		{
			kancingAway[injuryData[1]].GetComponent<MatchButtonsView>().iconInjury.SetActive(true);
		}
	}
	
	public void removeInjuryMark(int[] injuryData)
	{
		if (injuryData[0] == 0)
		{
			kancingHome[injuryData[1]].GetComponent<MatchButtonsView>().iconInjury.SetActive(false);
		}
		else
		{
			kancingAway[injuryData[1]].GetComponent<MatchButtonsView>().iconInjury.SetActive(false);
		}
	}
	
	/// <summary>
	/// sData[0] picks the club, sData[1] is the leaving slot and sData[2] the incoming member. The
	/// leaving entry becomes -1, and the incoming entry points to the freed slot, whose button is
	/// relabelled with the new shirt number and cleared of substitution icons. The highlight is
	/// hidden if the leaving player was the active one and moved if the incoming player is.
	/// </summary>
	public void substitution(int[] sData)
	{
		int oldPlayer = sData[1];
		int newPlayer = sData[2];
		
		if (sData[0] == 0)
		{
			data.memberIndexHome[oldPlayer] = -1;
			data.memberIndexHome[newPlayer] = oldPlayer;
			
			MatchButtonsView subs = kancingHome[oldPlayer].GetComponent<MatchButtonsView>();
			subs.labelNumber.text = UtilTextFormat.FormatNumber(data.shirtNumberHome[newPlayer]);
			subs.iconSubsIn.SetActive(false);
			subs.iconSubsOut.SetActive(false);
			
			if (data.isActivePlayer(sData[0], sData[1]))
			{
				highlightObject.gameObject.SetActive(false);
			}
			if (data.isActivePlayer(sData[0], sData[2]))
			{
				setHighlight(subs.transform);
			}
		}
		else
		{
			data.memberIndexAway[oldPlayer] = -1;
			data.memberIndexAway[newPlayer] = oldPlayer;
			
			MatchButtonsView subs = kancingAway[oldPlayer].GetComponent<MatchButtonsView>();
			subs.labelNumber.text = UtilTextFormat.FormatNumber(data.shirtNumberAway[newPlayer]);
			subs.iconSubsIn.SetActive(false);
			subs.iconSubsOut.SetActive(false);
			
			if (data.isActivePlayer(sData[0], sData[1]))
			{
				highlightObject.gameObject.SetActive(false);
			}
			if (data.isActivePlayer(sData[0], sData[2]))
			{
				setHighlight(subs.transform);
			}
		}
		
		// Passing sData reuses its first two elements as club and slot, which clears any injury
		// icon on the reused token.
		removeInjuryMark(sData);
	}
	
	/// <summary>
	/// Returns a new array { home, away }, so changing it leaves the counters untouched.
	/// </summary>
	public int[] getScore()
	{
		return new int[] { scoreHome, scoreAway };
	}
	
	/// <summary>
	/// Jumps the clock to the last scenario's turn, then overwrites the scores from endData. It
	/// sets the final round to 5 for penalties, 4 for extra time and 2 otherwise.
	/// </summary>
	public void endMatch()
	{
		
		setTime(data.endData.lastScenario.turn);
		
		scoreHome = data.endData.scoreHome;
		scoreAway = data.endData.scoreAway;
		updateScore();
		
		if (data.penalty)
		{
			round = 5;
			penaltyObject.SetActive(true);
			
			penaltyScoreHome = data.endData.penaltyHome;
			penaltyScoreAway = data.endData.penaltyAway;
			updatePenaltyScore();
		}
		else if (data.extended)
		{
			round = 4;
		}
		else
		{
			round = 2;
		}
		
		updateRound();
		
		if (data.penalty)
		{
			toggleBlockPenalty(true);
		}
	}
	
	/// <summary>
	/// Falls back to the penalty score when the match score is level, and returns false for both
	/// clubs when both are level. For a 2–1 result, club 0 gives true ^ false, which is true, and
	/// club 1 gives false ^ false, which is false. For a 1–1 draw with penalties of 3–4, club 1
	/// gives false ^ true, which is true.
	/// </summary>
	public bool isWinner(int clubIdx)
	{
		if (scoreHome == scoreAway)
		{
			if (penaltyScoreHome == penaltyScoreAway)
			{
				return false;
			}
			else
			{
				return ((clubIdx == 0) ^ (penaltyScoreHome < penaltyScoreAway));
			}
		}
		else
		{
			return ((clubIdx == 0) ^ (scoreHome < scoreAway));
		}
	}
}

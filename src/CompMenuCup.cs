/*
 * Shows a cup competition either as group-stage standing tables or as a three-column knockout
 * bracket, chosen by a row of round tabs. refresh builds baseRound, the list of tabs, then selects
 * the tab for the current round; toggle reacts when the user picks another tab. refreshGroupStage
 * lays out pooled group and row objects, while refreshFinalStage hands a small pool of bracket
 * rows to UtilScrollViewCustom, which calls back fillBlock and releaseBlock. Both views rebuild
 * clubButton, which maps each club's button to its club ID so showClub can open that club.
 */
using UnityEngine;
using System.Collections.Generic;

public class CompMenuCup : MonoBehaviour
{
	public CompetitionScreen screen;

	public GameObject	containerGroupStage;
	public GameObject	containerFinalStage;

	public GameObject[] toggleMenu;

	/// <summary>
	/// Vertical spacing per bracket column; only the third entry, -320, is used here, as the step
	/// between rows in fillBlock.
	/// </summary>
	private float[] gapSize = new float[3]{ -80, -160, -320 };
	/// <summary>
	/// Start index into cupRecord of the three-round window each tab shows, one entry per tab; -1
	/// at the front stands for the group stage when the cup has groups.
	/// </summary>
	private List<int> baseRound;

	public Transform		baseContainer;
	public List<GameObject>	groupContainer;
	public List<GameObject>	standingBlock;

	public Transform		finalContainer;
	public List<GameObject>	blockItems;

	public UILabel[]		finalRoundLabel;
	public UILabel[]		finalDateLabel;

	/// <summary>
	/// Passed to UtilScrollViewCustom and used to size the row pool: 1*3+1 gives four pooled
	/// bracket rows.
	/// </summary>
	private int CONTENT_MIDDLE_BOUND = 1;
	private UtilScrollViewCustom	scrollControl;

	/// <summary>
	/// Set while tabs are changed from code so toggle ignores the UIToggle events this fires.
	/// </summary>
	private bool holdToggle;
	private UIToggle[] toggleRound;
	private UILabel[] labelRound;
	private UILabel[] labelRoundToggle;
	/// <summary>
	/// Match count of each of the three shown columns, filled by refreshFinalStage and read by
	/// contentFill.
	/// </summary>
	private int[] count;
	private int aRound;
	private BaseCompetitionData compData;

	/// <summary>
	/// Maps each visible club button to its club ID for showClub; rebuilt on every view change.
	/// </summary>
	Dictionary<UIButton,string> clubButton;

	private void OnEnable()
	{
		GetComponent<SubMenuItem>().subMenuName = screen.compName;
		refresh();
	}

	private void refresh()
	{
		screen.setCompPrize();

		holdToggle = true;
		adjustRoundButton();

		// -1 means no knockout round has started, so the first tab is shown; otherwise the tab
		// whose window holds the current round.
		int currRound = screen.getSelectedCompData().currentRound;
		if (currRound == -1) 
		{
			//set index 0
			setFirstTab(0);
			refreshGroupStage();
		}
		else 
		{
			adjustTabIndex(currRound);
		}
		holdToggle = false;
	}

	/// <summary>
	/// Forces exactly one tab on: optionCanBeNone is lifted so every toggle can be switched off,
	/// then restored so the user cannot clear the selection.
	/// </summary>
	private void setFirstTab(int index)
	{
		for (int i = 0; i < toggleRound.Length; i++) {
			toggleRound [i].optionCanBeNone = true;
			toggleRound [i].value = false;
		}

		toggleRound [index].value = true;

		for (int i = 0; i < toggleRound.Length; i++) {
			toggleRound [i].optionCanBeNone = false;
		}
	}

	/// <summary>
	/// Only the toggle turning on counts, so the off event from the previous tab is ignored. Tab 0
	/// is the group stage only when the cup has groups; every other tab opens the bracket for its
	/// window.
	/// </summary>
	public void toggle()
	{
		if(!holdToggle)
		{
			if (UIToggle.current.value) {
				int index = UtilGeneral.GetArrayIndex<UIToggle> (toggleRound, UIToggle.current);
				if (index != -1) {
					BaseCompetitionData compData = screen.getSelectedCompData ();
					if (index == 0 && compData.subGroup.Count > 0) {
						refreshGroupStage ();
					} else {
						refreshFinalStage (index);	
					}
				}
			}
		}
	}

	/// <summary>
	/// Splits cupRecord into windows of three rounds counted back from the last round, so the last
	/// tab ends on the last round. Example with 7 rounds: the loop adds 4 then 1 and stops at -2;
	/// since -2 &gt; -3 a leftover round exists, and with windows already added it inserts 0,
	/// giving [0,1,4]. With 2 rounds the loop never runs and -1 is inserted. With 6 rounds the loop
	/// ends exactly at -3, giving [0,3].
	/// </summary>
	private void adjustRoundButton()
	{
		BaseCompetitionData compData = screen.getSelectedCompData ();
		baseRound = new List<int> ();

		int roundCurrent = compData.cupRecord.Count-3;
		bool contained = false;
		for (; roundCurrent >= 0; roundCurrent -= 3) {
			contained = true;
			baseRound.Insert (0, roundCurrent);
		}

		if (roundCurrent > -3) {
			if (contained) {
				baseRound.Insert (0, 0);
			} else {
				baseRound.Insert (0, roundCurrent);
			}
		}

		if (compData.subGroup.Count > 0) {
			baseRound.Insert (0, -1);
		}

		setToggleMenu (baseRound.Count);

		int last = baseRound.Count - 1;
		for (int i = 0; i < baseRound.Count; i++) {
			string message;
			// The last tab is labelled as the final stage and the group tab by its own key; other
			// tabs take the name of the first round in their window.
			if (i == last) {
				message = Localization.Get ("CompRound FinalStage");
				UILabel label = labelRound [i];
				labelRoundToggle [i].text = message;
				label.text = message;
			}else if (i == 0 && compData.subGroup.Count > 0) {
				message = Localization.Get ("CompRound GStage");
				UILabel label = labelRound [i];
				labelRoundToggle [i].text = message;
				label.text = message;
			} else {
				message = Localization.Get(compData.roundName[baseRound[i]]);
				UILabel label = labelRound [i];
				labelRoundToggle [i].text = message;
				label.text = message;
			}
			toggleRound [i].gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// toggleMenu holds prebuilt tab bars where bar i has i+1 buttons; only the bar matching
	/// toggleCount is shown, and its buttons and labels are found by child name. Only counts from 1
	/// to 4 have a bar.
	/// </summary>
	private void setToggleMenu(int toggleCount)
	{
		toggleRound = new UIToggle[toggleCount];
		labelRound = new UILabel[toggleCount];
		labelRoundToggle = new UILabel[toggleCount];

		for (int i = 0; i < 4; i++) {
			if (i + 1 == toggleCount) {
				for (int j = 0; j < toggleCount; j++) {
					string btnName = "Btn Submenu " + (j + 1);
					toggleRound [j] = toggleMenu [i].transform.Find (btnName).GetComponent<UIToggle> ();
					labelRound [j] = toggleMenu [i].transform.Find (btnName).Find ("Label Button Title").GetComponent<UILabel> ();
					labelRoundToggle [j] = toggleMenu [i].transform.Find (btnName).Find ("Block Toggle").Find ("Label Button Title").GetComponent<UILabel> ();
				}
				toggleMenu [i].SetActive (true);
			} else {
				toggleMenu [i].SetActive (false);
			}
		}
	}

	/// <summary>
	/// Scans tabs from the last backwards for the first window starting at or before currRound.
	/// Example: baseRound [0,1,4] and currRound 3 picks index 1, the window of rounds 1 to 3.
	/// </summary>
	private void adjustTabIndex(int currRound)
	{
		int loop = baseRound.Count - 1;
		int index = -1;

		while (loop >= 0) {
			if (baseRound [loop] <= currRound) {
				index = loop;
				break;
			}
			loop--;
		}

		setFirstTab (index);
		refreshFinalStage (index);
	}

	/// <summary>
	/// Pools only grow: group containers are cloned from groupContainer[0], and each clone's
	/// Content Club child joins standingBlock, so the row pool holds one row per group before extra
	/// rows are cloned from standingBlock[0]. Unused pooled objects are hidden rather than
	/// destroyed.
	/// </summary>
	public void refreshGroupStage()
	{
		BaseCompetitionData compData = screen.getSelectedCompData ();
		containerGroupStage.SetActive (true);
		containerFinalStage.SetActive (false);

		int standingCount = 0;
		foreach (BaseCompetitionData.SubGroup subGroup in compData.subGroup) {
			standingCount += subGroup.clubStanding.Count;
		}

		//prepare group container
		int i = groupContainer.Count;
		for (; i < compData.subGroup.Count; i++) {
			GameObject group = (GameObject)Instantiate (groupContainer[0]);
			group.transform.parent = baseContainer;
			group.transform.localScale = Vector3.one;
			groupContainer.Add (group);
			standingBlock.Add (group.transform.Find ("Content Club").gameObject);
		}
		//prepare standing container
		i = standingBlock.Count;
		for (; i < standingCount; i++) {
			GameObject block = (GameObject)Instantiate (standingBlock[0]);
			standingBlock.Add (block);
		}

		for (i = 0; i < groupContainer.Count; i++) {
			groupContainer [i].SetActive (i < compData.subGroup.Count);
		}
		for (i = 0; i < standingBlock.Count; i++) {
			standingBlock [i].SetActive (false);
		}

		int group_i = 0;
		int total_i = 0;
		Color[] color = compData.colorComp;
		bool colorFlag = (color.Length > 0);

		clubButton = new Dictionary<UIButton, string> ();

		// Each group sits below the previous ones: 53 units per group header and 50 per row placed
		// so far. Example: the third group after eight rows sits at -53*2 - 50*8 = -506. Rows
		// inside a group start at -53, under the header.
		foreach (BaseCompetitionData.SubGroup subGroup in compData.subGroup) {			
			//locate group
			groupContainer[group_i].transform.localPosition = new Vector3 (0, -53 * group_i + -50 * total_i, 0);
			//set group title
			groupContainer[group_i].transform.Find ("Block Header").Find ("Label Grup").GetComponent<UILabel> ().text = subGroup.name;

			// A group counts as finished only when every club has played matchTotal matches.
			bool isFinalMatch = true;
			foreach (KeyValuePair<string, BaseCompetitionData.GroupStanding> standing in subGroup.clubStanding) {
				if (standing.Value.matchCount < subGroup.matchTotal) {
					isFinalMatch = false;
					break;
				}
			}
				
			//check qualified status
			int clubCount = subGroup.clubStanding.Count;
			// Top two ranks advance. Once the group is finished ranks 0 and 1 qualify outright;
			// before that, qualified marks only ranks that have clinched a place.
			int qualifiedClub = 2;
			bool[] qualified = new bool[clubCount];
			if (isFinalMatch) {
				for (int q = 0; q < qualifiedClub; q++) {
					qualified [q] = true;
				}
			} else {
				// Per rank, the current points and the most points still reachable at 3 per
				// remaining match; indexing by rank needs ranks running 0 to clubCount-1 without
				// repeats.
				int[] maxPoint = new int[clubCount];
				int[] minPoint = new int[clubCount];
				foreach (KeyValuePair<string, BaseCompetitionData.GroupStanding> standing in subGroup.clubStanding) {
					int rank = standing.Value.rank;
					maxPoint [rank] = standing.Value.point + 3 * (subGroup.matchTotal - standing.Value.matchCount);
					minPoint [rank] = standing.Value.point;
				}
				for (int q = 0; q < qualifiedClub; q++) {
					List<int> rival = new List<int> ();
					for (int p = 0; p < clubCount; p++) {
						if (p != q) {
							rival.Add (maxPoint [p]);
						}
					}
					rival.Sort ();
					rival.Reverse ();
					// Rank q has clinched when its current points beat the second-highest
					// reachable total among all other clubs, so at most one rival can still match
					// or pass it. Example: 10 points against rival maxima [9,8,5] gives 10 > 8,
					// qualified. The loop stops at the first rank that has not clinched, so rank 1
					// is checked only after rank 0 clinched.
					bool statusResult = minPoint [q] > rival [qualifiedClub - 1];
					if (statusResult) {
						qualified [q] = true;
					} else {
						break;
					}
				}
			}

			string clubID = UserSelf.GetInstance ().clubDetails.clubID;
			int loop = 0;
			foreach (KeyValuePair<string, BaseCompetitionData.GroupStanding> standing in subGroup.clubStanding) {
				//locate standing block rank
				standingBlock[total_i].transform.parent = groupContainer [group_i].transform;
				// Rows are reparented into their group, so positions are local to the group
				// container.
				standingBlock[total_i].transform.localPosition = new Vector3 (0, -53 + loop * -50, 0);
				standingBlock[total_i].transform.localScale = Vector3.one;

				//pos
				standingBlock[total_i].transform.Find ("Content").Find ("Content Label").Find ("Label Club Name").GetComponent<UILabel> ().text = compData.clubName[standing.Key];
				standingBlock[total_i].transform.Find ("Content").Find ("Content Label").Find ("Label Position").GetComponent<UILabel> ().text = UtilTextFormat.FormatNumber (standing.Value.rank+1);
				standingBlock[total_i].transform.Find ("Content").Find ("Content Label").Find ("Label Stats Conceded").GetComponent<UILabel> ().text = UtilTextFormat.FormatNumber (standing.Value.conceded);
				standingBlock[total_i].transform.Find ("Content").Find ("Content Label").Find ("Label Stats Draw").GetComponent<UILabel> ().text = UtilTextFormat.FormatNumber (standing.Value.draw);
				standingBlock[total_i].transform.Find ("Content").Find ("Content Label").Find ("Label Stats Goal").GetComponent<UILabel> ().text = UtilTextFormat.FormatNumber (standing.Value.goal);
				standingBlock[total_i].transform.Find ("Content").Find ("Content Label").Find ("Label Stats Goal Diff").GetComponent<UILabel> ().text = UtilTextFormat.FormatNumber (standing.Value.goalDiff);
				standingBlock[total_i].transform.Find ("Content").Find ("Content Label").Find ("Label Stats Lose").GetComponent<UILabel> ().text = UtilTextFormat.FormatNumber (standing.Value.lose);
				standingBlock[total_i].transform.Find ("Content").Find ("Content Label").Find ("Label Stats Match").GetComponent<UILabel> ().text = UtilTextFormat.FormatNumber (standing.Value.matchCount);
				standingBlock[total_i].transform.Find ("Content").Find ("Content Label").Find ("Label Stats Point").GetComponent<UILabel> ().text = UtilTextFormat.FormatNumber (standing.Value.point);
				standingBlock[total_i].transform.Find ("Content").Find ("Content Label").Find ("Label Stats Win").GetComponent<UILabel> ().text = UtilTextFormat.FormatNumber (standing.Value.win);

				//color for club self
				if (standing.Key.Equals (clubID)) {
					standingBlock[total_i].transform.Find ("Content").Find ("Content Label").Find ("Label Club Name").GetComponent<UILabel> ().color = UtilColor.GetInstance().colorClubSelf;

				} else {
					standingBlock[total_i].transform.Find ("Content").Find ("Content Label").Find ("Label Club Name").GetComponent<UILabel> ().color = Color.white;
				}

				//logo club
				standingBlock[total_i].transform.Find ("Content").Find ("Texture Logo Club").GetComponent<UtilUITextureSwitcher> ().loadTexture ("logo_"+standing.Key);

				//qualified
				if (qualified [standing.Value.rank]) {
					standingBlock[total_i].transform.Find ("Content").Find ("Icon Info").GetComponent<UISprite> ().spriteName = "competition_icon_standing_qualified";
					standingBlock[total_i].transform.Find ("Content").Find ("Icon Info").gameObject.SetActive (true);

					//space advance
					if (isFinalMatch && colorFlag) {
						// The coloured advance marker is shown only for a finished group and only
						// when colorComp has entries; it reads color[0] to color[2].
						standingBlock[total_i].transform.Find ("Content").Find ("Block Marker").Find ("Block Color").GetComponent<UISprite> ().color = color [0];
						standingBlock[total_i].transform.Find ("Content").Find ("Block Marker").Find ("Block Marker").GetComponent<UISprite> ().color = color [1];
						standingBlock[total_i].transform.Find ("Content").Find ("Block Marker").Find ("Label Status").GetComponent<UILabel> ().color = color [2];
						standingBlock[total_i].transform.Find ("Content").Find ("Block Marker").Find ("Label Status").GetComponent<UILabel> ().text = Localization.Get ("1201 State - Qualified");
						standingBlock[total_i].transform.Find ("Content").Find ("Block Marker").gameObject.SetActive (true);
					} else {							
						standingBlock[total_i].transform.Find ("Content").Find ("Block Marker").gameObject.SetActive (false);
					}
				} else {
					standingBlock[total_i].transform.Find ("Content").Find ("Icon Info").gameObject.SetActive (false);
					standingBlock[total_i].transform.Find ("Content").Find ("Block Marker").gameObject.SetActive (false);
				}

				//standing
				if (standing.Value.rank < standing.Value.lastRank) {
					// A lower rank number is a higher place, so a rank below lastRank means the
					// club moved up.
					standingBlock[total_i].transform.Find ("Content").Find ("Icon Standing").GetComponent<UISprite> ().spriteName = "standing_icon_arrow_up_01";
					standingBlock[total_i].transform.Find ("Content").Find ("Icon Standing").gameObject.SetActive (true);
				} else if (standing.Value.rank > standing.Value.lastRank) {
					standingBlock[total_i].transform.Find ("Content").Find ("Icon Standing").GetComponent<UISprite> ().spriteName = "standing_icon_arrow_down_01";
					standingBlock[total_i].transform.Find ("Content").Find ("Icon Standing").gameObject.SetActive (true);
				} else {
					standingBlock[total_i].transform.Find ("Content").Find ("Icon Standing").gameObject.SetActive (false);
				}

				standingBlock[total_i].SetActive (true);
				clubButton.Add (standingBlock [total_i].GetComponent<UIButton>(),standing.Key);
				loop++;
				total_i++;
			}

			group_i++;
		}

		//reset pos
		baseContainer.parent.GetComponent<UIScrollView> ().ResetPosition ();
	}

	/// <summary>
	/// Each pooled row (CompItemCup) draws 4 matches in column A, 2 in B and 1 in C, so the row
	/// count max equals the match count of the window's third round. Example: rounds of 8, 4 and 2
	/// matches give 2 rows and a container height of 320*2-10 = 630.
	/// </summary>
	public void refreshFinalStage(int index)
	{
		// Kept in a field because fillBlock and contentFill run later as scroll callbacks.
		compData = screen.getSelectedCompData ();
		containerGroupStage.SetActive (false);
		containerFinalStage.SetActive (true);

		aRound = baseRound[index];
		//render container
		count = new int[3];
		int i = aRound + 2;
		int max = compData.cupRecord [i].Count;

		int maxColume = CONTENT_MIDDLE_BOUND*3+1;

		//prepare container
		clubButton = new Dictionary<UIButton, string> ();
		i = 0;
		for (; i < blockItems.Count; i++) {
			releaseBlock (blockItems [i], -1);
		}
		for (; i < maxColume; i++) {
			GameObject temp = UtilGeneral.ShowPrefab (blockItems[0], finalContainer);
			blockItems.Add (temp);
		}

		finalContainer.GetComponent<UIWidget> ().height = 320 * max - 10;
		finalContainer.parent.parent.GetComponent<UIScrollView> ().ResetPosition();

		//fill container
		for (i = 0; i < 3; i++) {
			// a cup of fewer than three rounds starts below zero: its first columns stay empty
			bool held = aRound + i >= 0;
			count [i] = held ? compData.cupRecord [aRound + i].Count : 0;
			finalRoundLabel [i].text = held ? Localization.Get (compData.roundName[aRound+i]) : string.Empty;
			finalDateLabel [i].text = held ? UtilTime.GetFormattedLocalTime (compData.finalDates [aRound + i], UtilTime.TimeFormat.TIMESTAMP_DATE) : string.Empty;
		}

		UIPanel finalPanel = finalContainer.parent.parent.GetComponent<UIPanel> ();
		// The scroll helper is built once with the pool, the row height of 320 and the fill and
		// release callbacks, and hooked to the end of each drag; later calls only change its
		// content count.
		if (scrollControl == null) {
			scrollControl = new UtilScrollViewCustom (finalPanel, max, CONTENT_MIDDLE_BOUND, 320, blockItems, releaseBlock, fillBlock);
			finalContainer.transform.parent.parent.GetComponent<UIScrollView> ().onDragFinished = scrollControl.adjustView;
		} else {
			scrollControl.adjustContentCount (max);
		}
		scrollControl.adjustView ();
	}

	/// <summary>
	/// Row cIndex shows matches cIndex*4 to cIndex*4+3 of column A, cIndex*2 and cIndex*2+1 of
	/// column B and match cIndex of column C. Example: row 1 shows A 4-7, B 2-3, C 1, and is placed
	/// at y = -320.
	/// </summary>
	private void fillBlock(GameObject content, int cIndex)
	{
		content.name = "Block [" + cIndex + "]";
		content.SetActive (true);
		CompItemCup item = content.GetComponent<CompItemCup> ();
		for (int i = 0; i < 4; i++) {
			contentFill (item.blockA [i], 0, cIndex * 4 + i);
		}
		for (int i = 0; i < 2; i++) {
			contentFill (item.blockB [i], 1, cIndex * 2 + i);
		}
		contentFill (item.blockC, 2, cIndex);

		item.transform.localPosition = new Vector3 (0, cIndex * gapSize [2], 0);
	}


	/// <summary>
	/// Columns whose round index is negative are hidden and left unregistered. Buttons are added
	/// only when the record names a club; releaseBlock removes them when the row is recycled, so a
	/// reused button is not added twice.
	/// </summary>
	private void contentFill(CompBlockCup block, int xIndex, int cIndex)
	{
		block.gameObject.SetActive (aRound + xIndex >= 0);
		if (!block.gameObject.activeSelf)
			return;
		BaseCompetitionData.CupRecord record = compData.cupRecord[aRound + xIndex][cIndex];
		block.name = "Block [" + xIndex + "][" + cIndex + "]";
		// The third argument is true when the column holds a single match.
		block.setContent (compData, record, (count[xIndex] == 1), getWinnerIndex (record));

		if (!string.IsNullOrEmpty (record.clubHome))
			clubButton.Add (block.button1,record.clubHome);
		if (!string.IsNullOrEmpty (record.clubAway))
			clubButton.Add (block.button2,record.clubAway);
	}

	private void releaseBlock(GameObject content, int cIndex)
	{
		content.name = "Block Reserve";
		content.SetActive (false);
		CompItemCup item = content.GetComponent<CompItemCup> ();
		for (int i = 0; i < 4; i++) {
			contentRelease (item.blockA [i]);
		}
		for (int i = 0; i < 2; i++) {
			contentRelease (item.blockB [i]);
		}
		contentRelease (item.blockC);
	}

	private void contentRelease(CompBlockCup block)
	{
		clubButton.Remove (block.button1);
		clubButton.Remove (block.button2);
	}

	/// <summary>
	/// 0 for a home win, 1 for an away win; a level score falls back to penaltyWinner.
	/// </summary>
	private int getWinnerIndex(BaseCompetitionData.CupRecord record)
	{
		if (record.scoreHome > record.scoreAway) {
			return 0;
		} else if (record.scoreHome < record.scoreAway) {
			return 1;
		} else {
			return record.penaltyWinner;
		}
	}

	/// <summary>
	/// Fetches the data of the club behind the pressed button and hands it to screen.openClubData;
	/// buttons not in clubButton are ignored.
	/// </summary>
	public void showClub()
	{
		if (clubButton.ContainsKey (UIButton.current)) {
			string clubId = clubButton [UIButton.current];
			UIButton.current = null;
			ClubDataGetter.GetInstance().getClubDataPro (clubId, screen.openClubData);
		}
	}
}

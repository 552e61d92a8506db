/*
 * Chooses cutscene content for a match. The constructor deserializes five JSON strings into
 * scene-code lists and 2D and 3D entry tables, and it seeds its own FSRandom. The query methods
 * check those tables against a MatchData and return the first match in list order. They read
 * clubId, userId and the lineups, so the MatchData must have been through parseFSM and
 * secondInitialization first.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public class CutsceneData {
	private List<int> scene3dList;
	private List<BaseCutsceneData.BaseData3D> scene3dBase;
	private List<BaseCutsceneData.ConvertData3D> scene3dConvert;
	private List<int> scene2dList;
	private List<BaseCutsceneData.Data2D> scene2dData;

	private FSRandom random;

	public CutsceneData (string list3d, string base3d, string convert3d, string list2d, string data2d, int randomSeed) {
		scene3dList = JsonConvert.DeserializeObject<List<int>> (list3d);
		scene3dBase = JsonConvert.DeserializeObject<List<BaseCutsceneData.BaseData3D>> (base3d);
		scene3dConvert = JsonConvert.DeserializeObject<List<BaseCutsceneData.ConvertData3D>> (convert3d);

		scene2dList = JsonConvert.DeserializeObject<List<int>> (list2d);
		scene2dData = JsonConvert.DeserializeObject<List<BaseCutsceneData.Data2D>> (data2d);

		random = UtilRandomizer.GetNewFSRandomInstance(randomSeed, 0);
	}

	/// <summary>
	/// Returns a slot number from 0 to 15, not a lineup position. availablePlayer and the side's
	/// memberIndex array both need at least 16 entries. Role strings are indexed by lineup
	/// positions 0 to 10. Under MatchData's initial identity mapping, slots 11 to 15 map to
	/// positions 11 to 15, so they are never picked.
	/// </summary>
	public int getAvailablePlayer(MatchData data, string role, bool[] availablePlayer, bool isHome) {
		List<int> availablePlayerList = new List<int>();
		int[] lineupList = null;
		string[] roleList = null;

		if(isHome) {
			lineupList = data.memberIndexHome;
			roleList = UtilMatch.GetRoleStrings(data.clubHome.formation);
		} else {
			lineupList = data.memberIndexAway;
			roleList = UtilMatch.GetRoleStrings(data.clubAway.formation);
		}

		for(int i = 0; i < 16; i++) {
			if(availablePlayer[i]) {
				int actualIndex = lineupList[i];
				if(actualIndex >= 0 && actualIndex < 11 && roleList[actualIndex].Equals(role)) {
					availablePlayerList.Add(i);
				}
			}			
		}

		// If no available slot has the requested role, any available slot whose lineup position is
		// from 1 to 10 qualifies.
		if(availablePlayerList.Count == 0) {
			for(int i = 0; i < 16; i++) {
				if(availablePlayer[i]) {
					int actualIndex = lineupList[i];
					if(actualIndex > 0 && actualIndex < 11) {
						availablePlayerList.Add(i);
					}
				}
			}
		}

		// Picks with random.next using bounds 0 and Count - 1. An empty list has no valid index.
		return availablePlayerList[random.next(0, availablePlayerList.Count - 1)];
	}

	public bool is2DScene(int sceneCode) {
		return scene2dList.Contains(sceneCode);
	}

	public bool is3DScene(int sceneCode) {
		return scene3dList.Contains(sceneCode);
	}

	/// <summary>
	/// Keeps the first entry that lists sceneCode, passes isValid, and also matches the user
	/// through userDataIndex, matches the club through clubDataType or clubDataIndex, or is
	/// general. Entries that pass isValid but meet none of these are skipped, and data2d stays null
	/// if nothing matches.
	/// </summary>
	public void getData2D(int sceneCode, string[] sceneData, MatchData data, out BaseCutsceneData.Data2D data2d) {
		data2d = null;
		foreach(BaseCutsceneData.Data2D dataBase in scene2dData) {
			if(dataBase.sceneIndexes.Contains(sceneCode) && dataBase.isValid(sceneData, data.userId)) {
				if(dataBase.userDataIndex != -1 && sceneData[dataBase.userDataIndex].Equals(data.userId)) {
					data2d = dataBase;
					break;
				} else if(dataBase.clubDataIndex != -1 && (dataBase.clubDataType.Equals(data.clubId) || sceneData[dataBase.clubDataIndex].Equals(data.clubId))) {
					data2d = dataBase;
					break;
				} else if(dataBase.general) {
					data2d = dataBase;
					break;
				}				
			}
		}
	}

	/// <summary>
	/// Returns the side to build for: 0 home, 1 away, 2 when a general entry can't tell, and -1
	/// with null convertData when nothing matches. A user or club match returns only when clubId is
	/// HOME_CODE or AWAY_CODE; with NONE_CODE the same entry falls through to the later checks.
	/// Example: clubId HOME with userId at userDataIndex gives 0.
	/// </summary>
	public int getConvertData3D(int sceneCode, string[] sceneData, MatchData data, out BaseCutsceneData.ConvertData3D convertData) {
		foreach(BaseCutsceneData.ConvertData3D dataBase in scene3dConvert) {
			if(dataBase.sceneIndexes.Contains(sceneCode) && dataBase.isValid(sceneData, data.userId)) {
				if(dataBase.userDataIndex != -1 && sceneData[dataBase.userDataIndex].Equals(data.userId)) {
					convertData = dataBase;
					if(data.clubId.Equals(MatchData.HOME_CODE)) {
						return 0;
					} else if(data.clubId.Equals(MatchData.AWAY_CODE)) {
						return 1;
					}
				}
				if(dataBase.clubDataIndex != -1 && (dataBase.clubDataType.Equals(data.clubId) || sceneData[dataBase.clubDataIndex].Equals(data.clubId))) {
					convertData = dataBase;
					if(data.clubId.Equals(MatchData.HOME_CODE)) {
						return 0;
					} else if(data.clubId.Equals(MatchData.AWAY_CODE)) {
						return 1;
					}
				}
				// A general entry takes its side from the scene data itself: first a user value
				// found in a lineup, then a club value equal to a side code, otherwise 2.
				if(dataBase.general) {
					convertData = dataBase;
					if(dataBase.userDataIndex != -1) {
						string dataValue = sceneData[dataBase.userDataIndex];
						if(data.lineupHome.Contains(dataValue)) {
							return 0;
						} else if(data.lineupAway.Contains(dataValue)) {
							return 1;
						}
					}
					if(dataBase.clubDataIndex != -1) {
						string dataValue = sceneData[dataBase.clubDataIndex];
						if(dataValue.Equals(MatchData.HOME_CODE)) {
							return 0;
						} else if(dataValue.Equals(MatchData.AWAY_CODE)) {
							return 1;
						}
					}
					return 2;
				}
			}
		}
		convertData = null;
		return -1;
	}

	public BaseCutsceneData.BaseData3D getSequenceData3D(int sequenceIndex) {
		foreach(BaseCutsceneData.BaseData3D dataBase in scene3dBase) {
			if(dataBase.sequenceIndex == sequenceIndex) {
				return dataBase;
			}
		}
		return null;
	}
}

/*
 * Static helpers for club screens: they pick the pro or amateur club config by ID prefix, read and
 * total per-entry user history records, build trophy texture names, convert jersey colors, and
 * sort a club's member ID list in place. Sorting relies on shared static state. SortClubMember
 * stores the club in RefClubData, and for stat sorts the record type in RefSortType, because the
 * Comparison helpers receive only two member IDs and must look up lineup, shirt numbers, prematch
 * and member data through those fields. Each comparer except SortByName breaks ties by SortByName.
 */
using System.Collections.Generic;
using UnityEngine;

public class UtilClub {
  /// <summary>
  /// Average rating returned when there is no history, or no appearances to divide by.
  /// </summary>
  private const double defaultAvgRating = 6d;

  private static BaseClubData RefClubData;
  /// <summary>
  /// Persists between calls, and only the stat sort cases set it, so its value can be left over
  /// from an earlier sort.
  /// </summary>
  private static BaseUser.REC_TYPE RefSortType;

  public UtilClub() {
  }

  /// <summary>
  /// Clears the shared sort state; RefSortType goes back to appearances rather than to an unset
  /// value.
  /// </summary>
  public static void Reset() {
    RefClubData = null;
    RefSortType = BaseUser.REC_TYPE.REC_APPS;
  }

  /// <summary>
  /// The club type is the first three characters of the ID, so an ID shorter than three characters
  /// makes Substring throw.
  /// </summary>
  public static string GetClubType(string clubID) {
    return clubID.Substring(0, 3);
  }

  public static BaseSystemConfig.ConfigProClub GetConfClub(string clubID) {
    // Any prefix other than "PRO" selects the amateur config.
    if (GetClubType(clubID).Equals("PRO")) {
      return SystemConfig.GetInstance().config.confProClubs;
    } else {
      return SystemConfig.GetInstance().config.confAmtClubs;
    }
  }

  // ----------------------------------------------------------------------------
  // HISTORY RECORDS
  // ----------------------------------------------------------------------------
  public static double GetRecord(BaseUser.UserHistory history, BaseUser.REC_TYPE type) {
    // Records are indexed by the enum's integer value, so the list must have an entry at that
    // position. With null or empty history, average rating yields 6 and every other type yields 0.
    if (history != null && history.records != null && history.records.Count > 0) {
      return history.records[(int)type];
    } else if (type == BaseUser.REC_TYPE.REC_AVGRATINGS) {
      return defaultAvgRating;
    }

    return 0;
  }

  public static double GetLastRecord(BaseUser user, BaseUser.REC_TYPE type) {
    BaseUser.UserHistory history = null;
    // The latest entry is the last one in the list. With no entries, GetRecord receives null and
    // returns its default.
    if (user.history.Count > 0) {
      history = user.history[user.history.Count - 1];
    }

    return GetRecord(history, type);
  }

  public static string GetRecordString(BaseUser.UserHistory history, BaseUser.REC_TYPE type) {
    double record = GetRecord(history, type);
    // Average rating shows one decimal place, and all other records show whole numbers.
    string format = "n0";
    if (type == BaseUser.REC_TYPE.REC_AVGRATINGS) {
      format = "n1";
    }
    return UtilTextFormat.FormatNumber(record, format);
  }

  public static double GetTotalRecord(List<BaseUser.UserHistory> history, BaseUser.REC_TYPE type) {
    double record = 0;
    // Average rating is not a sum. It is total REC_SRATINGS divided by total REC_APPS: ratings 14
    // and 7 over 2 and 1 appearances give 21 / 3 = 7.0, and zero appearances give the default 6.
    if (type == BaseUser.REC_TYPE.REC_AVGRATINGS) {
      double division = 0;
      double totalRating = 0;
      for (int i = 0; i < history.Count; i++) {
        division += history[i].records[(int)BaseUser.REC_TYPE.REC_APPS];
        totalRating += history[i].records[(int)BaseUser.REC_TYPE.REC_SRATINGS];
      }
      if (division == 0) {
        record = defaultAvgRating;
      } else {
        record = totalRating / division;
      }
    } else {
      // Other types are plain sums over every entry, so an empty list gives 0.
      for (int i = 0; i < history.Count; i++) {
        record += history[i].records[(int)type];
      }
    }

    return record;
  }

  public static string GetTotalRecordString(List<BaseUser.UserHistory> history, BaseUser.REC_TYPE type) {
    double record = GetTotalRecord(history, type);
    string format = "n0";
    if (type == BaseUser.REC_TYPE.REC_AVGRATINGS) {
      format = "n1";
    }
    return UtilTextFormat.FormatNumber(record, format);
  }

  public static string GetTrophyTexture(BaseUser.UserTrophy trophy) {
    return GetTrophyTexture(trophy.name, trophy.compID, trophy.compType, trophy.rank);
  }
  public static string GetTrophyTexture(BaseClubData.ClubTrophy trophy) {
    return GetTrophyTexture(trophy.name, trophy.compID, trophy.compType, trophy.rank);
  }

  public static string GetTrophyTexture(string name, string compID, string compType, int rank) {
    // Strips the "CompTrophy " prefix and lowercases the rest, so "CompTrophy Winner" becomes
    // "trophy_winner".
    string texName = "trophy_" + name.Replace("CompTrophy ", string.Empty).ToLower();
    if (name.Equals("CompTrophy Winner") || name.Equals("CompTrophy RunnerUp")) {
      // Only winner and runner-up textures get a suffix. IDs starting with "CAL" share "_CAL",
      // other IDs append themselves unchanged (not lowercased), and league trophies then append
      // the rank, e.g. "trophy_runnerup_CAL_3".
      if (!string.IsNullOrEmpty(compID) && compID.Substring(0, 3) == "CAL") {
        texName += "_CAL";
      } else {
        texName += "_" + compID;
      }

      if (compType == "LEAGUE") {
        texName += "_" + rank;
      }
    }

    return texName;
  }

  // ----------------------------------------------------------------------------
  // SORTING - CLUB MEMBERS
  // ----------------------------------------------------------------------------
  public enum TYPE_SORT {
    PLAYER_NAME,
    REC_POS,
    POSITION,
    SHIRT_NUMBER,
    PRE_MATCH,
    STAT_APPS,
    STAT_YCARD,
    STAT_RCARD,
    STAT_GOAL,
    STAT_ASSIST,
    STAT_TACKLE,
    STAT_SAVE,
    STAT_CLEANSHEET,
    STAT_MOM,
    STAT_AVGRATING
  }

  public static void SortClubMember(BaseClubData clubData, TYPE_SORT sortType) {
    // The comparers read RefClubData, so it must be set before any Sort call below.
    RefClubData = clubData;

    // Sort the Players
    switch (sortType) {
    case (TYPE_SORT.PLAYER_NAME):
      clubData.members.Sort(SortByName);
      break;

    case (TYPE_SORT.REC_POS):
      clubData.members.Sort(SortByRecPos);
      break;

    case (TYPE_SORT.POSITION):
      clubData.members.Sort(SortByPosition);
      break;

    case (TYPE_SORT.SHIRT_NUMBER):
      clubData.members.Sort(SortByShirtNumber);
      break;

    case (TYPE_SORT.PRE_MATCH):
      clubData.members.Sort(SortByPreMatch);
      break;

    case (TYPE_SORT.STAT_APPS):
      // SortByStatRecord reads RefSortType on every comparison, so it is set before Sort.
      RefSortType = BaseUser.REC_TYPE.REC_APPS;
      clubData.members.Sort(SortByStatRecord);
      break;

    case (TYPE_SORT.STAT_YCARD):
      RefSortType = BaseUser.REC_TYPE.REC_YCARDS;
      clubData.members.Sort(SortByStatRecord);
      break;

    case (TYPE_SORT.STAT_RCARD):
      RefSortType = BaseUser.REC_TYPE.REC_RCARDS;
      clubData.members.Sort(SortByStatRecord);
      break;

    case (TYPE_SORT.STAT_GOAL):
      RefSortType = BaseUser.REC_TYPE.REC_GOALS;
      clubData.members.Sort(SortByStatRecord);
      break;

    case (TYPE_SORT.STAT_ASSIST):
      RefSortType = BaseUser.REC_TYPE.REC_ASSISTS;
      clubData.members.Sort(SortByStatRecord);
      break;

    case (TYPE_SORT.STAT_TACKLE):
      RefSortType = BaseUser.REC_TYPE.REC_TACKLE;
      clubData.members.Sort(SortByStatRecord);
      break;

    case (TYPE_SORT.STAT_SAVE):
      RefSortType = BaseUser.REC_TYPE.REC_KEEPERSAVE;
      clubData.members.Sort(SortByStatRecord);
      break;

    case (TYPE_SORT.STAT_CLEANSHEET):
      RefSortType = BaseUser.REC_TYPE.REC_CSHEETS;
      clubData.members.Sort(SortByStatRecord);
      break;

    case (TYPE_SORT.STAT_MOM):
      RefSortType = BaseUser.REC_TYPE.REC_MOM;
      clubData.members.Sort(SortByStatRecord);
      break;

    case (TYPE_SORT.STAT_AVGRATING):
      RefSortType = BaseUser.REC_TYPE.REC_AVGRATINGS;
      clubData.members.Sort(SortByStatRecord);
      break;
    };

    // The reference is dropped after sorting, so calling a comparer outside SortClubMember would
    // hit a null club.
    RefClubData = null;
  }

  // ----------------------------------------------------------------------------
  // UTILITIES
  // ----------------------------------------------------------------------------
  public static Color GetJerseyColor(List<int> colorList) {
    // Scales 0–255 channel values to Unity's 0–1 range; the list needs at least three entries, and
    // alpha is left at 1.
    return new Color(colorList[0] / 255f, colorList[1] / 255f, colorList[2] / 255f);
  }

  // ----------------------------------------------------------------------------
  // HELPERS
  // ----------------------------------------------------------------------------
  // by player name
  private static int SortByName(string a, string b) {
    // Compares the member ID strings themselves with a culture-sensitive comparison.
    return a.CompareTo(b);
  }

  // by rec position
  private static int SortByRecPos(string a, string b) {
    // This array's order sets the sort order, with "ANY" first and "ST" last; only each member's
    // first recommended position counts.
    string[] recPosArr = { "ANY", "GK", "CB", "WB", "MF", "MW", "ST" };
    string aPos = RefClubData.memberData[a].recPos[0];
    string bPos = RefClubData.memberData[b].recPos[0];
    int aPosInt = UtilGeneral.GetArrayIndex(recPosArr, aPos);
    int bPosInt = UtilGeneral.GetArrayIndex(recPosArr, bPos);

    if (aPosInt == bPosInt) {
      return SortByName(a, b);
    }
    return aPosInt.CompareTo(bPosInt);
  }

  // by position
  private static int SortByPosition(string a, string b) {
    // Members absent from the lineup get -1, so they sort ahead of lineup members and are ordered
    // by name among themselves.
    int aPos = RefClubData.lineup.IndexOf(a);
    int bPos = RefClubData.lineup.IndexOf(b);
    if (aPos == bPos) {
      return SortByName(a, b);
    }
    return aPos.CompareTo(bPos);
  }

  // by shirt number
  private static int SortByShirtNumber(string a, string b) {
    // Ascending shirt number; members sharing a number are ordered by name.
    int aNum = RefClubData.shirtNumbers[a];
    int bNum = RefClubData.shirtNumbers[b];
    if (aNum == bNum) {
      return SortByName(a, b);
    }
    return aNum.CompareTo(bNum);
  }

  // by prematch
  private static int SortByPreMatch(string a, string b) {
    bool aInPreMatch = false;
    bool bInPreMatch = false;
    // Scans prematch for both IDs and stops early once both have been found.
    for (int i = 0; i < RefClubData.prematch.Count; i++) {
      if (RefClubData.prematch[i].userID == a) {
        aInPreMatch = true;
      } else if (RefClubData.prematch[i].userID == b) {
        bInPreMatch = true;
      }

      if (aInPreMatch && bInPreMatch) {
        break;
      }
    }

    // A member found in prematch compares as greater, so prematch members sort after the rest.
    // When both or neither are found, name decides.
    if (aInPreMatch == bInPreMatch) {
      return SortByName(a, b);
    } else if (aInPreMatch) {
      return 1;
    }

    return -1;
  }

  // by stat record
  private static int SortByStatRecord(string a, string b) {
    // Compares each member's latest history record of RefSortType in ascending order, so missing
    // history counts as 0, or 6 for average rating.
    double aRec = GetLastRecord(RefClubData.memberData[a], RefSortType);
    double bRec = GetLastRecord(RefClubData.memberData[b], RefSortType);
    if (aRec == bRec) {
      return SortByName(a, b);
    }
    return aRec.CompareTo(bRec);
  }
}

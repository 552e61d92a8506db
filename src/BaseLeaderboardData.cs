/*
 * A fame leaderboard: adjustData spreads the loaded ranklist into rankDataList by each entry's
 * index, so later ranges fill the gaps.
 */
using System.Collections.Generic;

public class BaseLeaderboardData
{
	public class FameRank
	{
		public int index;
		public int rank;
		public string name;
		public long fame;
	}

	public int categorytype;
	public string categoryname;
	public int lastindex;
	public int selfindex;
	public List<FameRank> ranklist;

	public int categoryType		{ get { return categorytype; } }
	public string categoryName	{ get { return categoryname; } }
	public int lastIndex		{ get { return lastindex; } }
	public int selfIndex		{ get { return selfindex; } }

	// entries by index, 0..lastIndex; null where not loaded yet
	public List<FameRank> rankDataList;

	public void adjustData()
	{
		rankDataList = new List<FameRank>();
		// lastindex 4 makes five null slots, 0 to 4; registerDataRange needs this list built
		// first.
		for (int i = 0; i <= lastindex; i++)
		{
			rankDataList.Add(null);
		}
		registerDataRange(ranklist);
	}

	public void registerDataRange(List<FameRank> entries)
	{
		foreach (FameRank entry in entries)
		{
			// An index past lastindex throws; a repeated index keeps the last entry.
			rankDataList[entry.index] = entry;
		}
	}
}

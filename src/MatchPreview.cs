/*
 * Plain data holder for a match preview. It carries competition details, a win bonus, opponent
 * club data, probable formations and top-player dictionaries, each paired with a "vs" counterpart
 * where one exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class MatchPreview {	
	#region CompData Class
	
	public PreviewCompData compdata;
	
	#endregion

	#region PrizeData Class
	
	public BaseReward winbonus;
	
	#endregion
	
	#region VSClubData Class
	
	public BaseClubData vsclubdata;
	
	#endregion

	#region Probable Class
	
	public BaseFormationProbable probable;
	public BaseFormationProbable vsprobable;
	
	#endregion
	
	#region TopPlayer Class
	public Dictionary<string, BaseTopData> topplayer;
	public Dictionary<string, BaseTopData> vstopplayer;

	public class PreviewCompData {
		public int matchTime;
		public string compID;
		public string compName;

		public string clubHome;
		public string clubAway;

		/// <summary>
		/// Each snake_case property only writes its camelCase field, so data keyed by the
		/// snake_case name fills the field, while reads go through the field itself.
		/// </summary>
		public int match_time {
			set { this.matchTime = value; }
		}
		public string comp_id {
			set { this.compID = value; }
		}
		public string comp_name {
			set { this.compName = value; }
		}
		public string club_home {
			set { this.clubHome = value; }
		}
		public string club_away {
			set { this.clubAway = value; }
		}
	}

	public class BaseTopData {
		public string userID;
		public string nameFirst;
		public string nameLast;
		public BaseUser.UserAvatar avatar;

		/// <summary>
		/// The same write-only aliasing; avatar has no alias.
		/// </summary>
		public string user_id {
			set { this.userID = value; }
		}
		public string name_first {
			set { this.nameFirst = value; }
		}
		public string name_last {
			set { this.nameLast = value; }
		}
	}
	
	#endregion
}

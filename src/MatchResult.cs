using UnityEngine;

public class MatchResult
{
		public bool		isParticipate;		// true if player took part in the match
		public string	oppName;			// opp. team name for purpose of recording
		public int		goalCount;			// # of goals by player
		public int		assistCount;		// # of assists made
		public int		tackleCount;		// # of tackles made
		public int		saveCount;			// # of saves (GK only)
		public double	rating;				// match rating
		public bool		cleanSheet;			// if a player(DF/GK) gets a clean sheet
		public bool		mom;				// true if player is man of the match
		public bool		win;				// if game is a win

		// Rewards
		public int 	cashGoal;				// $ earned from goal(s)
		public int	cashAssist;				// $ earned from assists(s)
		public int	cashTackle;				// $ earned from tackle(s)
		public int	cashSave;				// $ earned from saves
		public int	cashRating;				// $ earned from rating
		public int	cashCSheet;				// $ earned from clean sheet
		public int	cashMom;				// $ earned from getting man of the match
		public int	cashTotal;				// total $ earned
		private int	expGoal;				// exp earned from goal(s)
		private int	expAssist;				// exp earned from assists(s)
		private int	expTackle;				// exp earned from tackle(s)
		private int	expSave;				// exp earned from saves
		private int	expRating;				// exp earned from rating
		private int	expCSheet;				// exp earned from clean sheet
		private int	expMom;					// exp earned from getting man of the match
		public int	expTotal;				// total exp earned
		private int	fameGoal;				// fame earned from goal(s)
		private int	fameAssist;				// fame earned from assists(s)
		private int	fameTackle;				// fame earned from tackle(s)
		private int	fameSave;				// fame earned from saves
		private int	fameRating;				// fame earned from rating
		private int	fameCSheet;				// fame earned from clean sheet
		private int	fameMom;				// fame earned from getting man of the match
		public int	fameTotal;				// total fame earned

		public MatchResult() {
				isParticipate 	= false;
				win				= false;
				cashGoal		= 0;
				cashAssist		= 0;
				cashTackle		= 0;
				cashSave		= 0;
				cashRating		= 0;
				cashCSheet		= 0;
				cashMom			= 0;
				cashTotal		= 0;
				expGoal			= 0;
				expAssist		= 0;
				expTackle		= 0;
				expSave			= 0;
				expRating		= 0;
				expCSheet		= 0;
				expMom			= 0;
				expTotal		= 0;
				fameGoal		= 0;
				fameAssist		= 0;
				fameTackle		= 0;
				fameSave		= 0;
				fameRating		= 0;
				fameCSheet		= 0;
				fameMom			= 0;
				fameTotal		= 0;
		}

		public void calculatePerformanceRewards(int cashMod) {
				// calculate rewards based on performances
				cashGoal		= goalCount * cashMod * 2;
				cashAssist		= assistCount * cashMod * 3;
				cashTackle		= tackleCount * cashMod * 1;
				cashSave 		= saveCount * cashMod * 3;
				cashRating 		= (int)System.Math.Ceiling(rating * (double)cashMod * 1.0d);
		
				// calculate exp based on performances
				expGoal			= goalCount * 3;
				expAssist		= assistCount * 4;
				expTackle		= tackleCount * 2;
				expSave 		= saveCount * 4;
				expRating 		= (int)System.Math.Ceiling(rating * 4.0d);

				// calculate fame based on performances
				fameGoal		= goalCount * 2;
				fameAssist		= assistCount * 3;
				fameTackle		= tackleCount * 1;
				fameSave 		= saveCount * 3;
				fameRating 		= (int)System.Math.Ceiling(rating * 1.0d);

				if(cleanSheet) {
						cashCSheet 	= cashMod * 10;
						expCSheet	= 20;
						fameCSheet	= 10;
				}

				if(mom) {
						cashMom 	= cashMod * 10;
						expMom		= 20;
						fameMom		= 10;
				}

				cashTotal		 = cashGoal + cashAssist + cashTackle + cashSave +
								   cashRating + cashCSheet + cashMom;
				expTotal		 = expGoal + expAssist + expTackle + expSave +
								   expRating + expCSheet + expMom;
				fameTotal		 = fameGoal + fameAssist + fameTackle + fameSave +
								   fameRating + fameCSheet + fameMom;
		}
}

/*
 * Sends custom events to both Unity Analytics and DeltaDNA, and tracks three onboarding funnels
 * whose progress is kept as one-time flags in persisted analytics data. Reset must run before any
 * funnel, watch-match, cutscene or quest method, because each of those reads _analyticsData.
 * Funnel methods build names such as "Funnel Intro - SPLASH" and pass them to TrackCustomEvent.
 * TrackCustomEvent sends that raw name to Unity and a camel-case name from ConvertToDeltaDNAString
 * to DeltaDNA. The cutscene, quest and date methods pass straight through to the persisted data.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.Cloud.Analytics;
using DeltaDNA;

using System;

public class UtilAnalytics {

	//################## DELTADNA FUNNEL
	//### INTRO
	public const string ACTION_INTRO_SPLASH					= "SPLASH";
	public const string ACTION_INTRO_TITLE					= "TITLE";
	public const string ACTION_INTRO_DOWNLOADING			= "DOWNLOADING";
	public const string ACTION_INTRO_LOGIN					= "LOGIN";
	public const string ACTION_INTRO_COMIC					= "INTRO_COMIC";
	public const string ACTION_INTRO_REGISTRATION			= "REGISTRATION";
	public const string ACTION_INTRO_COACH_TALK				= "INTRO_SCENE_COACH_TALK";
	public const string ACTION_INTRO_MATCH					= "INTRO_MATCH";
	public const string ACTION_INTRO_LEVELUP				= "INTRO_LEVEL_UP";
	public const string ACTION_INTRO_DEPARTBRAZIL			= "INTRO_SCENE_DEPART_BRAZIL";
	public const string ACTION_INTRO_HOME					= "HOME";
	
	//### NEW USER
	public const string ACTION_NEWUSER_HOME					= "HOME";
	/// <summary>
	/// "HOME" appears in all three funnels with the same value, so only the category prefix in the
	/// event name tells them apart.
	/// </summary>
	public const string ACTION_NEWUSER_JOINCLUB				= "JOIN_CLUB";
	public const string ACTION_NEWUSER_SUGGESTLINEUP		= "SUGGEST_LINEUP";
	public const string ACTION_NEWUSER_WATCHMATCH			= "WATCH_FIRST_MATCH";
	
	//### NEW USER 2
	public const string ACTION_NEWUSER2_HOME				= "HOME";
	public const string ACTION_NEWUSER2_CHALLENGE_QUEST		= "CHALLENGE_QUEST";
	public const string ACTION_NEWUSER2_LEVEL7				= "LEVEL7";
	public const string ACTION_NEWUSER2_REGENERATION		= "REGENERATION";

	public const string CUTSCENE_ID_COMIC = "INTRO_COMIC";

	/// <summary>
	/// Holds a reference to the user's persisted analytics data; it stays null until Reset assigns
	/// it.
	/// </summary>
	private static UserPersistence.AnalyticsData _analyticsData;
	
	public static void Reset () {
		// Reads the data again from the current persistence instance, so call this again whenever
		// that instance changes or the flags will belong to the old one.
		_analyticsData = UserPersistence.GetInstance().analyticsData;
	}

	/// <summary>
	/// Unity gets a fixed counter of 1; DeltaDNA gets the converted name with no parameters.
	/// </summary>
	public static void TrackCustomEvent (string customEvent) {
		// unity
		UnityAnalytics.CustomEvent (
			customEvent,
			new Dictionary<string, object>
			{
				{ "counter", 1 }
			}
		);
		
		// deltaDNA
		string eventName = ConvertToDeltaDNAString (customEvent);
		DDNA.Instance.RecordEvent (eventName);
	}
	
	public static void TrackCustomEvent (string customEvent, int value) {
		// unity
		UnityAnalytics.CustomEvent (
			customEvent, 
			new Dictionary<string, object>
			{
				{ "amount", value }
			}
		);
		
		// deltaDNA
		EventBuilder eventBuilder = new DeltaDNA.EventBuilder ();
		// AddParam returns the builder, and the result is assigned back so the parameter is kept
		// in what is sent.
		eventBuilder = eventBuilder.AddParam ("amount", value);
		string eventName = ConvertToDeltaDNAString (customEvent);
		DDNA.Instance.RecordEvent (eventName, eventBuilder);
	}
	
	/// <summary>
	/// The same dictionary goes to both services unchanged, so its keys must suit both.
	/// </summary>
	public static void TrackCustomEvent (string customEvent, Dictionary<string, object> parameters) {
		// unity
		UnityAnalytics.CustomEvent (customEvent, parameters);
		
		// deltaDNA
		string eventName = ConvertToDeltaDNAString (customEvent);
		DDNA.Instance.RecordEvent (eventName, parameters);
	}
	
	public static void TrackFunnelActionIntro (string action) {
		// Only the HOME step sets the flag, so earlier steps such as SPLASH are tracked again on
		// every run until HOME is reached once; after that no intro step is tracked.
		if (!_analyticsData.oneTimeCompletedIntro) {
			string eventName = "Funnel Intro - " + action;
			TrackCustomEvent (eventName);
			
			if (action == ACTION_INTRO_HOME) {
				_analyticsData.setOneTimeCompletedIntro (true);
			}
		}
	}

	public static void TrackFunnelActionNewUser (string action) {
		// The funnel closes only after SUGGEST_LINEUP and then WATCH_FIRST_MATCH; a watch before a
		// suggested lineup is neither tracked nor closes it.
		if (!_analyticsData.oneTimeFirstWatchClubMatch) {
			string eventName = "Funnel New User - " + action;

			switch (action) {
				case ACTION_NEWUSER_SUGGESTLINEUP:
					TrackCustomEvent (eventName);
					_analyticsData.setOneTimeSuggestLineup (true);
					break;
				case ACTION_NEWUSER_WATCHMATCH:
					if (_analyticsData.oneTimeSuggestLineup) {
						TrackCustomEvent (eventName);
						_analyticsData.setOneTimeFirstWatchClubMatch (true);
					}
					break;
				default:
					TrackCustomEvent (eventName);
					break;
			}
		}
	}
	
	public static void TrackFunnelActionNewUser2 (string action) {
		// Once REGENERATION is tracked, no step of this funnel is sent again.
		if (!_analyticsData.oneTimeRegeneration) {
			string eventName = "Funnel New User 2 - " + action;
			TrackCustomEvent (eventName);
			
			if (action == ACTION_NEWUSER2_REGENERATION) {
				_analyticsData.setOneTimeRegeneration (true);
			}
		}
	}
	//################## /DELTADNA FUNNEL
	
	public static void TrackWatchMatchStandard (
		bool isPersonalClubMatch, bool toggleAnimationOff, bool toggleSpeed, bool skipWatch) {
		
		// Each value is true only the first time its action happens. For example, a first personal
		// club match gives _isFirstClubWatch true, and every later one gives false. The toggle
		// parameters are overwritten the same way.
		bool _isFirstWatch = _analyticsData.hasDoneActionInWatchMatchStandard ("isFirstWatch") ? false : true;
		bool _isFirstClubWatch = _analyticsData.hasDoneActionInWatchMatchStandard ("isFirstClubWatch") ? false : isPersonalClubMatch;
		toggleAnimationOff = _analyticsData.hasDoneActionInWatchMatchStandard ("toggleAnimationOff") ? false : toggleAnimationOff;
		toggleSpeed = _analyticsData.hasDoneActionInWatchMatchStandard ("toggleSpeed") ? false : toggleSpeed;
		skipWatch = _analyticsData.hasDoneActionInWatchMatchStandard ("skipWatch") ? false : skipWatch;
		
		// Marking the actions done here makes later calls report false for them.
		if (_isFirstWatch) {
			_analyticsData.setActionDoneInWatchMatchStandard("isFirstWatch");
		}
		if (_isFirstClubWatch) {
			_analyticsData.setActionDoneInWatchMatchStandard("isFirstClubWatch");
		}
		if (toggleAnimationOff) {
			_analyticsData.setActionDoneInWatchMatchStandard("toggleAnimationOff");
		}
		if (toggleSpeed) {
			_analyticsData.setActionDoneInWatchMatchStandard("toggleSpeed");
		}
		if (skipWatch) {
			_analyticsData.setActionDoneInWatchMatchStandard("skipWatch");
		}
		
		AnalyticsRequestHandler.TrackWatchMatchStandard (
			_isFirstWatch, 
			_isFirstClubWatch, 
			toggleAnimationOff, 
			toggleSpeed, 
			skipWatch);
	}
	
	public static void CheckDateChange () {
		_analyticsData.checkDateChange ();
	}
	
	public static void StartReadCutscene (string cutsceneID) {
		_analyticsData.startReadCutscene (cutsceneID);
	}
	
	public static void EndReadCutscene (bool isSkipped) {
		_analyticsData.endReadCutscene (isSkipped);
	}

	public static void TrackStartQuest(string questID) {
		_analyticsData.trackStartQuest(questID);
	}

	public static void DeleteTrackQuestTime (string questID) {
		_analyticsData.deleteTrackQuestTime (questID);
	}
	
	public static int GetQuestStartTime (string questID) {
		return _analyticsData.getQuestStartTime (questID);
	}
	
	/// <summary>
	/// Splits "Category - ACTION" on the divider and maps known pairs to DeltaDNA names. For
	/// example, "Funnel New User 2 - LEVEL7" becomes "funnelNewUser2Level7". A name without the
	/// divider, or an unknown category or action, is returned unchanged with a warning.
	/// </summary>
	private static string ConvertToDeltaDNAString (string customEvent) {
		const string divider = " - ";
		if (customEvent.IndexOf (divider) == -1) {
			Debug.LogWarning ("ddna : invalid event format 1 : " + customEvent);
			return customEvent;
		}
		
		// RemoveEmptyEntries turns "Funnel Intro - " into a single piece, which the length check
		// below rejects. Any pieces after the second are ignored.
		string[] tmps = customEvent.Split (new string[] { divider }, StringSplitOptions.RemoveEmptyEntries);
		if (tmps.Length < 2) {
			Debug.LogWarning ("ddna : invalid event format 2 : " + customEvent);
			return customEvent;
		}
		
		string category = tmps[0];
		string action = tmps[1];
		string outputEvent;
		
		// Category names are compared as whole strings, so "Funnel New User 2" never matches the
		// "Funnel New User" case.
		switch (category) {
			case "Funnel Intro" :
				switch (action) {
					case ACTION_INTRO_SPLASH :
						outputEvent = "funnelIntroSplash";
						break;
					case ACTION_INTRO_TITLE :
						outputEvent = "funnelIntroTitle";
						break;
					case ACTION_INTRO_DOWNLOADING :
						outputEvent = "funnelIntroDownloading";
						break;
					case ACTION_INTRO_LOGIN :
						outputEvent = "funnelIntroLogin";
						break;
					case ACTION_INTRO_COMIC :
						outputEvent = "funnelIntroComic";
						break;
					case ACTION_INTRO_REGISTRATION :
						outputEvent = "funnelIntroRegistration";
						break;
					case ACTION_INTRO_COACH_TALK :
						outputEvent = "funnelIntroCoachTalk";
						break;
					case ACTION_INTRO_MATCH :
						outputEvent = "funnelIntroMatch";
						break;
					case ACTION_INTRO_LEVELUP :
						outputEvent = "funnelIntroLevelUp";
						break;
					case ACTION_INTRO_DEPARTBRAZIL :
						outputEvent = "funnelIntroDepartBrazil";
						break;
					case ACTION_INTRO_HOME :
						outputEvent = "funnelIntroHome";
						break;
					default :
						Debug.LogWarning ("ddna : unknown event type : " + customEvent);
						outputEvent = customEvent;
						break;
				}
				break;
			case "Funnel New User" :
				switch (action) {
					case ACTION_NEWUSER_HOME :
						outputEvent = "funnelNewUserHome";
						break;
					case ACTION_NEWUSER_JOINCLUB :
						outputEvent = "funnelNewUserJoinClub";
						break;
					case ACTION_NEWUSER_SUGGESTLINEUP :
						outputEvent = "funnelNewUserSuggestLineup";
						break;
					case ACTION_NEWUSER_WATCHMATCH :
						outputEvent = "funnelNewUserWatchMatch";
						break;
					default :
						Debug.LogWarning ("ddna : unknown event type : " + customEvent);
						outputEvent = customEvent;
						break;
				}
				break;
			case "Funnel New User 2" :
				switch (action) {
					case ACTION_NEWUSER2_HOME :
						outputEvent = "funnelNewUser2Home";
						break;
					case ACTION_NEWUSER2_CHALLENGE_QUEST :
						outputEvent = "funnelNewUser2ChallengeQuest";
						break;
					case ACTION_NEWUSER2_LEVEL7 :
						outputEvent = "funnelNewUser2Level7";
						break;
					case ACTION_NEWUSER2_REGENERATION :
						outputEvent = "funnelNewUser2Regeneration";
						break;
					default :
						Debug.LogWarning ("ddna : unknown event type : " + customEvent);
						outputEvent = customEvent;
						break;
				}
				break;
			default :
				Debug.LogWarning ("ddna : unknown event category : " + customEvent);
				outputEvent = customEvent;
				break;
		}
		
		Debug.Log ("custom ddna event : " + outputEvent);
		
		return outputEvent;
	}
	
	
	
}

/// <summary>
/// Holds named compile-time string constants, each a fixed identifier string, most built as a
/// four-digit group, an area name, a dash and a label, and arranged under section headings. No
/// state, method or call order is involved: every member is a public const string, so the compiler
/// copies the value into each place that references it, and a caller in another assembly keeps the
/// old value until it is recompiled. Some values contain composite-format placeholders such as {0}
/// and {1}. Those must be filled, for example with string.Format, before the result is a complete
/// identifier. The rest are used as they are.
/// </summary>
public class ConstLocalization
{
	// GENERAL
	public const string GENERAL_GROUP_SEPARATOR			= "0000 General - Group Separator";
	/// <summary>
	/// This value and GENERAL_GROUP_SEPARATOR above are identifier strings, not separator
	/// characters. Reading the field gives the whole text "0000 General - Decimal Separator", so it
	/// cannot be passed directly as a delimiter to Split or Join.
	/// </summary>
	public const string GENERAL_DECIMAL_SEPARATOR		= "0000 General - Decimal Separator";
	public const string GENERAL_LEVEL					= "0000 General - Level";
	public const string GENERAL_GENERATION				= "0000 General - Generation";
	/// <summary>
	/// Differs from GENERAL_GENERATION only by the trailing " 2". The two are independent
	/// constants, so changing one leaves the other as it was.
	/// </summary>
	public const string GENERAL_GENERATION2				= "0000 General - Generation 2";
	public const string GENERAL_LEVELGEN				= "0000 General - Level Gen";
	public const string GENERAL_FULLNAME				= "0000 General - Full Name";
	public const string GENERAL_SHORTNAME				= "0000 General - Short Name";
	public const string GENERAL_CONDITION				= "0000 General - Condition";
	public const string GENERAL_TIMELEFT				= "0000 General - Time Left";
	public const string GENERAL_VALUELIMIT				= "0000 General - Value Limit";
	public const string GENERAL_INCREASE				= "0000 General - Increase";
	public const string GENERAL_DECREASE				= "0000 General - Decrease";
	public const string GENERAL_NONE					= "0000 General - None";
	public const string GENERAL_PERCENT					= "0000 General - Percent";
	public const string GENERAL_RANGE					= "0000 General - Range";
	public const string GENERAL_SCORE					= "0000 General - Score";
	public const string GENERAL_STAT					= "0000 General - Stat";
	public const string GENERAL_SEPARATOR				= "0000 General - Separator";
	public const string GENERAL_NUMBER					= "0000 General - Number";
	/// <summary>
	/// GENERAL_NUMBER2 differs from GENERAL_NUMBER only by the trailing " 2". Nothing in this class
	/// relates the two values.
	/// </summary>
	public const string GENERAL_NUMBER2					= "0000 General - Number 2";
	public const string GENERAL_RANK					= "0000 General - Rank";
	public const string GENERAL_QUOTE					= "0000 General - Quote";
	public const string GENERAL_QUANTITY				= "0000 General - Quantity";
	/// <summary>
	/// The four ordinal-suffix identifiers are separate constants, and nothing here chooses between
	/// st, nd, rd and th for a given number. In English, 11, 12 and 13 take th even though they end
	/// in 1, 2 and 3, so a caller that chooses by last digit alone would pick the wrong one for
	/// those.
	/// </summary>
	public const string GENERAL_SUFFIX_ST				= "0000 General - Suffix st";
	public const string GENERAL_SUFFIX_ND				= "0000 General - Suffix nd";
	public const string GENERAL_SUFFIX_RD				= "0000 General - Suffix rd";
	public const string GENERAL_SUFFIX_TH				= "0000 General - Suffix th";

	// COMMON
	public const string SKILL_NAME						= "0000 Skill - {0}";
	/// <summary>
	/// SKILL_NAME above is a composite-format template: string.Format(SKILL_NAME, "Dash") yields
	/// "0000 Skill - Dash". Used unformatted, it still contains the literal "{0}". SKILL_SHOWEFFECT
	/// has no placeholder and is complete as written.
	/// </summary>
	public const string SKILL_SHOWEFFECT				= "0000 Skill - Show Effect";
	/// <summary>
	/// Takes one argument. string.Format calls ToString on it, so an int grade of 3 gives "0000
	/// Equipment - Grade 3".
	/// </summary>
	public const string EQUIPMENT_GRADE					= "0000 Equipment - Grade {0}";
	public const string EQUIPMENT_SHOWGRADE				= "0000 Equipment - Show Grade";
	/// <summary>
	/// Needs two format arguments: string.Format(PLAYSTYLE_NAME, "A", "B") gives "0000 Playstyle A
	/// B". Supplying only one argument makes string.Format throw FormatException, because index {1}
	/// has no value.
	/// </summary>
	public const string PLAYSTYLE_NAME					= "0000 Playstyle {0} {1}";

	// 0000 LABEL : COMMON
	public const string GAME_TITLE						= "0000 Game - Title";
	/// <summary>
	/// GAME_TITLE above and these version, error, notice and relogin values contain no braces.
	/// Passing them through string.Format returns them unchanged.
	/// </summary>
	public const string GAME_DESCRIPTION				= "0000 Game - Description";
	public const string VERSION_INFO					= "0000 Version - Info";
	public const string ERROR_TITLE						= "0000 Error - Title";
	public const string ERROR_INFO						= "0000 Error - Info";
	public const string ERROR_CONNECTION				= "0000 Error - Connection Problem";
	public const string ERROR_DISK_FULL					= "0000 Error - Disk Full";
	public const string ERROR_POLICY					= "0000 Error - Policy";
	public const string ERROR_LOADER_RETRY				= "0000 Error - Loader Retry";
	public const string ERROR_CASH						= "0000 Error - Cash";
	/// <summary>
	/// The values here read "Feature Lock Title" and "Feature Lock Info" although the field names
	/// leave out "Lock". Matching on the text must use the value, not the name.
	/// </summary>
	public const string ERROR_FEATURE_TITLE				= "0000 Error - Feature Lock Title";
	public const string ERROR_FEATURE_INFO				= "0000 Error - Feature Lock Info";
	public const string NOTICE_TITLE					= "0000 Notice - Title";
	public const string NOTICE_LIMITED_TIME				= "0000 Notice - Limited Time";
	public const string RELOGIN_TITLE					= "0000 Relogin - Title";
	public const string RELOGIN_INFO					= "0000 Relogin - Info";

	// 0000 LABEL : CONFIRMATION
	public const string CONFIRM_YES						= "0000 Confirmation - Yes";
	/// <summary>
	/// The confirmation identifiers are plain values that can be used directly. A string comparison
	/// sees their exact spelling, including the upper-case "OK".
	/// </summary>
	public const string CONFIRM_NO						= "0000 Confirmation - No";
	public const string CONFIRM_DONE					= "0000 Confirmation - Done";
	public const string CONFIRM_CLOSE					= "0000 Confirmation - Close";
	public const string CONFIRM_OK						= "0000 Confirmation - OK";
	public const string CONFIRM_CANCEL					= "0000 Confirmation - Cancel";
	public const string CONFIRM_BACK					= "0000 Confirmation - Back";
	public const string CONFIRM_UPDATE					= "0000 Confirmation - Update";
	public const string CONFIRM_RETRY					= "0000 Confirmation - Retry";
	public const string CONFIRM_TITLE					= "0000 Confirmation - Title";
	public const string CONFIRM_DL_COMPLETE				= "0000 Confirmation - Download Complete";
	public const string CONFIRM_RELOGIN					= "0000 Confirmation - Relogin";
	public const string CONFIRM_TITLE_SUCCESS			= "0000 Confirmation - Title Success";
	public const string CONFIRM_TITLE_WARNING			= "0000 Confirmation - Title Warning";
	/// <summary>
	/// These fields start with CONFIRM_, but their values use the areas "App Maintenance" and "New
	/// Version Popup", not "Confirmation". Only the value exists at runtime.
	/// </summary>
	public const string CONFIRM_TITLE_MAINTENANCE		= "0000 App Maintenance - Title";
	public const string CONFIRM_TITLE_NEW_VERSION		= "0000 New Version Popup - Title";
	
	/// <summary>
	/// These two pair with the two titles just above, sharing each area but ending in "Message"
	/// where the titles end in "Title".
	/// </summary>
	public const string CONFIRM_INFO_MAINTENANCE		= "0000 App Maintenance - Message";
	public const string CONFIRM_INFO_NEW_VERSION		= "0000 New Version Popup - Message";
	public const string CONFIRM_INFO_MEMORY_UNDER		= "0000 Confirmation - Info Memory Under";
	public const string CONFIRM_INFO_LOAD_EXISTING_ACCOUNT	= "0000 Confirmation - Info Load Existing Account";
	
	// 0000 LABEL FILTER : FILTER
	public const string SHOW_ALL 						= "0000 - SHOW ALL";
	/// <summary>
	/// The filter identifiers use "0000 - " followed by upper-case words, unlike the "Area - Label"
	/// shape elsewhere. An ordinal comparison is case-sensitive, so "Sort Grade" would not match.
	/// </summary>
	public const string SORT_GRADE						= "0000 - SORT GRADE";
	public const string SORT_LEVEL						= "0000 - SORT LEVEL";
	public const string SORT_SLOT						= "0000 - SORT SLOT";
	public const string SORT_NAME						= "0000 - SORT NAME";

	/// <summary>
	/// INJURY_STATE and INJURY_TYPE each take one argument and have no dash before it. With 2 they
	/// give "0000 Injury State 2" and "0000 Injury Type 2".
	/// </summary>
	public const string INJURY_STATE					= "0000 Injury State {0}";
	public const string INJURY_TYPE						= "0000 Injury Type {0}";

// 0000 LABEL : COMMON COST
	public const string COST							= "0000 Cost";
	/// <summary>
	/// COST above is the bare "0000 Cost" with no dash or label. It is a different value from every
	/// "General Cost - ..." identifier in this group.
	/// </summary>
	public const string COST_TITLE						= "0000 General Cost - Title";
	public const string COST_ACTION_ADD_GOLD			= "0000 General Cost - Action Add Gold";
	public const string COST_ACTION_REFILL				= "0000 General Cost - Action Refill";
	
	public const string COST_CASH						= "0000 General Cost - Cash";
	public const string COST_GOLD						= "0000 General Cost - Gold";
	/// <summary>
	/// The currency and resource identifiers all share the "General Cost - " area and differ only
	/// in the final label. Adding one means keeping that exact spacing.
	/// </summary>
	public const string COST_ENERGY						= "0000 General Cost - Energy";
	public const string COST_CONDITION					= "0000 General Cost - Condition";
	public const string COST_TRAINING_POINT				= "0000 General Cost - Training Point";
	public const string COST_TOKEN						= "0000 General Cost - Token";

// 0000 LABEL : HOT
	public const string DAILY_START						= "0000 Daily - Start";
	/// <summary>
	/// DAILY_START and DAILY_STOP are two independent values. Nothing here switches between them.
	/// </summary>
	public const string DAILY_STOP						= "0000 Daily - Stop";

	/// <summary>
	/// One argument: string.Format(UNLOCK_DESC, 5) gives "0000 Unlock Desc - 5".
	/// </summary>
	public const string UNLOCK_DESC						= "0000 Unlock Desc - {0}";

	// spirit
	public const string SPIRIT_TIER_BASEINFO			= "0000 Popup Spirit - tier_{0}";
	/// <summary>
	/// SPIRIT_TIER_BASEINFO above puts {0} straight after an underscore, so formatting with 2
	/// yields "0000 Popup Spirit - tier_2" with no space. The lower-case "tier" and "bonus stats"
	/// are part of the values.
	/// </summary>
	public const string SPIRIT_BONUS_STATS				= "0000 Popup Spirit - bonus stats";

	// TO DO
	public const string TODO_HEADER_ROUTINE				= "0000 ToDo - Header Routine";
	public const string TODO_HEADER_MATCH				= "0000 ToDo - Header Match";
	public const string TODO_HEADER_QUEST				= "0000 ToDo - Header Quest";
	public const string TODO_HEADER_COUNT				= "0000 ToDo - Header Count";
	public const string TODO_HEADER_NONE				= "0000 ToDo - Header None";

	public const string TODO_ROUTINE_TITLE				= "0000 ToDo - Routine Title {0}";
	public const string TODO_ROUTINE_DESC				= "0000 ToDo - Routine Desc {0}";
	public const string TODO_ROUTINE_TIME				= "0000 ToDo - Routine Time";
	public const string TODO_ROUTINE_COMPLETED			= "0000 ToDo - Routine Status Completed";
	public const string TODO_ROUTINE_PROGRESS			= "0000 ToDo - Routine Status Progress";
	
	/// <summary>
	/// The match-preparation and match-live groups share the labels Title, Next, Start and End.
	/// Only the live group adds Delayed.
	/// </summary>
	public const string TODO_MATCHPREP_TITLE			= "0000 ToDo - Match Preparation Title";
	public const string TODO_MATCHPREP_NEXT				= "0000 ToDo - Match Preparation Next";
	public const string TODO_MATCHPREP_START			= "0000 ToDo - Match Preparation Start";
	public const string TODO_MATCHPREP_END				= "0000 ToDo - Match Preparation End";

	public const string TODO_MATCHLIVE_TITLE			= "0000 ToDo - Match Live Title";
	public const string TODO_MATCHLIVE_NEXT				= "0000 ToDo - Match Live Next";
	public const string TODO_MATCHLIVE_DELAYED			= "0000 ToDo - Match Live Delayed";
	public const string TODO_MATCHLIVE_START			= "0000 ToDo - Match Live Start";
	public const string TODO_MATCHLIVE_END				= "0000 ToDo - Match Live End";

	/// <summary>
	/// The quest identifiers have no placeholder. Start, End, Linear and Side each map to one fixed
	/// string.
	/// </summary>
	public const string TODO_QUEST_START				= "0000 ToDo - Quest Start";
	public const string TODO_QUEST_END					= "0000 ToDo - Quest End";
	public const string TODO_QUEST_LINEAR				= "0000 ToDo - Quest Linear";
	public const string TODO_QUEST_SIDE					= "0000 ToDo - Quest Side";

	// REWARDS
	public const string REWARDS_FAME					= "0000 Rewards - Fame";
	/// <summary>
	/// REWARDS_FAME above and these reward identifiers share the "Rewards - " area. They are
	/// distinct from the COST_CASH and COST_GOLD values even though the final labels repeat.
	/// </summary>
	public const string REWARDS_EXP						= "0000 Rewards - Exp";
	public const string REWARDS_CASH					= "0000 Rewards - Cash";
	public const string REWARDS_GOLD					= "0000 Rewards - Gold";

	// Inbox / Mail
	public const string MAIL_TITLE_CODE					= "0000 Mail - Title Code";
	/// <summary>
	/// MAIL_TITLE_CODE above and MAIL_SENDER_CODE are fixed. The sender, title and content
	/// identifiers that follow are one-argument templates; for example,
	/// string.Format(MAIL_SENDER_CONTENT, 3) gives "0000 Mail - Sender 3".
	/// </summary>
	public const string MAIL_SENDER_CODE				= "0000 Mail - Sender Code";
	public const string MAIL_SENDER_CONTENT				= "0000 Mail - Sender {0}";
	public const string MAIL_UNREAD						= "0000 Mail - Unread";
	/// <summary>
	/// Unlike most values here, these two have no four-digit group or dash:
	/// string.Format(MAIL_CONTENT, 7) gives "MailContent 7".
	/// </summary>
	public const string MAIL_TITLE_CONTENT				= "MailTitle {0}";
	public const string MAIL_CONTENT					= "MailContent {0}";

	// NEW Base Blank Profile
	public const string PROFILE_MATCH_BAN				= "0001 Match Ban";
	/// <summary>
	/// This group uses the 0001 group and no "Area - Label" dash. PROFILE_RECOVER_TIME's value
	/// reads "0001 Recover In" rather than repeating its field name.
	/// </summary>
	public const string PROFILE_MAX_CONDITION			= "0001 Max Condition";
	public const string PROFILE_HOSPITALIZED			= "0001 Hospitalized";
	public const string PROFILE_RECOVER_TIME			= "0001 Recover In";

	// LEVEL UP
	public const string LEVELUP_STATS					= "0008 Intro - Label Stats";
	/// <summary>
	/// The level-up identifiers use the 0008 group with an "Intro - Label" area, although their
	/// field names start with LEVELUP_.
	/// </summary>
	public const string LEVELUP_TRAINPOINT				= "0008 Intro - Label Training Point";
	public const string LEVELUP_STAMINA					= "0008 Intro - Label Stamina";

	// FAME UP
	public const string FAMEUP_TITLE					= "0000 Fame - Title {0}";
	/// <summary>
	/// FAMEUP_TITLE above takes one argument, so formatting with 10 gives "0000 Fame - Title 10".
	/// FAMEUP_DESC is fixed.
	/// </summary>
	public const string FAMEUP_DESC						= "0000 Fame - Description";

	//	WELCOME BACK / REGEN
	public const string REGEN_LEVEL						= "0009 Intro - Label Level";
	/// <summary>
	/// The regen identifiers use the 0009 group. REGEN_ERROR_LEVEL uses an "Error" area while
	/// REGEN_LEVEL uses "Intro - Label".
	/// </summary>
	public const string REGEN_ERROR_LEVEL				= "0009 Error - Level";

////////////////////	
// Scene Level

	// Scene 0100
	// LOADING
	public const string LOADING_TITLE_INFO_PREPARING	= "0101 Title - Info Preparing";
	/// <summary>
	/// The loading "Title - Info ..." identifiers are separate constants with no order encoded in
	/// them. Whatever sequence they are shown in is decided by the code that references them.
	/// </summary>
	public const string LOADING_TITLE_INFO_CONNECT_ACCOUNT	= "0101 Title - Info Connect Account";
	public const string LOADING_TITLE_INFO_REGISTER_PUSHNOTIF	= "0101 Title - Info Register Push Notif";
	public const string LOADING_TITLE_INFO_INIT_BILLING	= "0101 Title - Info Init Billing";
	public const string LOADING_TITLE_TAP_TO_START		= "0101 Title - Tap To Start";
	/// <summary>
	/// The 0101 "Info - ..." identifiers share the group with the "Title - ..." ones above, and the
	/// value strings differ only in their area word.
	/// </summary>
	public const string LOADING_EXTRACT					= "0101 Info - Extract";
	public const string LOADING_UPDATE					= "0101 Info - Update";
	public const string LOADING_STARTUPCONTENT			= "0101 Info - Startup Content";
	public const string LOADING_LOGIN					= "0101 Info - Login";
	public const string LOADING_USERDATA				= "0101 Info - User Data";
	public const string LOADING_FINISHED				= "0101 Info - Finished";
	public const string LOADING_MAINTENANCE				= "0101 Info - Maintenance";
	public const string LOADING_OUTDATED				= "0101 Info - Outdated";

	// Scene 0103
	public const string LOADING_BGM_ON					= "0103 Bgm On";
	/// <summary>
	/// LOADING_BGM_ON and LOADING_BGM_OFF are two plain values, so any toggling between them
	/// happens outside this class.
	/// </summary>
	public const string LOADING_BGM_OFF					= "0103 Bgm Off";
	public const string LOADING_RESTORE_ACCOUNT			= "0103 Restore Account";


	// Scene 0106
	public const string LOADING_INFO					= "0106 Loading - Info";

	// Scene 0102
	public const string OPTIONS_CONTACTUS				= "0102 Options - Contact Us";

	/// <summary>
	/// The field names fuse words together, but the values keep spaces, such as "Info Confirm
	/// Generate". A typo in the value would not be caught by the compiler.
	/// </summary>
	public const string GENERATECODE_INFONAMETITLE		= "0102 Generate Code - Name Title";
	public const string GENERATECODE_INFOCONFIRMGENERATE= "0102 Generate Code - Info Confirm Generate";
	public const string GENERATECODE_INFOGENERATEDRESULT= "0102 Generate Code - Info Generated Result";
	public const string GENERATECODE_INFOENTERCODE		= "0102 Generate Code - Info Enter Code";
	public const string GENERATECODE_INFODISCLAIMER		= "0102 Generate Code - Info Disclaimer";
	/// <summary>
	/// RESTOREDATA_INFOSUCCESS and RESTORECODE_INFONOTVALID use the different areas "Restore Data"
	/// and "Restore Code".
	/// </summary>
	public const string RESTOREDATA_INFOSUCCESS			= "0102 Restore Data - Info Success";
	public const string RESTORECODE_INFONOTVALID		= "0102 Restore Code - Info Not Valid";

	// Scene 0104
	// Position
	public const string REGIS_GOALKEEPER				= "0104 Position - Label Goalkeeper";
	/// <summary>
	/// REGIS_GOALKEEPER above, together with these three, are matched by four "Desc" identifiers
	/// below in the same order: goalkeeper, defender, midfielder, striker.
	/// </summary>
	public const string REGIS_DEFENDER					= "0104 Position - Label Defender";
	public const string REGIS_MIDFIELDER				= "0104 Position - Label Midfielder";
	public const string REGIS_STRIKER					= "0104 Position - Label Striker";
	public const string REGIS_GOALKEEPER_DESC			= "0104 Position - Desc Goalkeeper";
	public const string REGIS_DEFENDER_DESC				= "0104 Position - Desc Defender";
	public const string REGIS_MIDFIELDER_DESC			= "0104 Position - Desc Midfielder";
	public const string REGIS_STRIKER_DESC				= "0104 Position - Desc Striker";
	/// <summary>
	/// The footer identifiers use the "Footer" area within the same 0104 group as the position
	/// identifiers.
	/// </summary>
	public const string REGIS_NEXT						= "0104 Footer - Next";
	public const string REGIS_COMPLETE					= "0104 Footer - Complete";
	public const string REGIS_ERROR_NAME				= "0104 Error - Name Registered";

	// Scene 0106
	public const string DOWNLOADING_FILE_NOT_FOUND 		= "0106 Downloading - File Not Found";
	/// <summary>
	/// The downloading identifiers use the 0106 group that LOADING_INFO also uses, but with the
	/// area "Downloading".
	/// </summary>
	public const string DOWNLOADING_SIZE 				= "0106 Downloading - Size";
	public const string DOWNLOADING_EXTRACT 			= "0106 Downloading - Extract";


	// Scene 0201
	public const string HOME_MENU						= "0201 Menu - {0}";
	/// <summary>
	/// HOME_MENU above takes one argument after "Menu - ", so string.Format(HOME_MENU, "Shop")
	/// gives "0201 Menu - Shop".
	/// </summary>
	public const string HOME_NEXT_MATCH					= "0201 Info - Next Match";
	public const string HOME_VS							= "0201 Info - vs";

	public const string HOME_HEADER_LEVEL_MAX			= "0201 Header - Level Max";
	public const string HOME_HEADER_LEVEL_NEXT			= "0201 Header - Level Next";

	/// <summary>
	/// The "Match Desc" identifiers are fixed strings, one per state. Nothing here decides which
	/// state applies.
	/// </summary>
	public const string HOME_MATCHDESC_NOMATCH			= "0201 Match Desc - No Match";
	public const string HOME_MATCHDESC_NEXTMATCH		= "0201 Match Desc - Next Match";
	public const string HOME_MATCHDESC_PREPARATION		= "0201 Match Desc - Preparation";
	public const string HOME_MATCHDESC_BUSLEAVE			= "0201 Match Desc - Bus Leave";
	public const string HOME_MATCHDESC_KICKOFF			= "0201 Match Desc - Kick Off";
	public const string HOME_MATCHDESC_POSTPONED		= "0201 Match Desc - Postponed";
	public const string HOME_MATCHDESC_PREPARING		= "0201 Match Desc - Preparing";

	/// <summary>
	/// The "Match Desc2" area is a separate set from "Match Desc" above, so the two sets can be
	/// edited independently.
	/// </summary>
	public const string HOME_MATCHDESC2_INFOKICKOFF   	= "0201 Match Desc2 - Info KickOff";
	public const string HOME_MATCHDESC2_INFOLIVE		= "0201 Match Desc2 - Info Live";
	public const string HOME_MATCHDESC2_NOFIXTURESLEFT 	= "0201 Match Desc2 - No Fixtures Left";
	public const string HOME_MATCHDESC2_SEEPASTRESULTS  = "0201 Match Desc2 - See Past Results";
	public const string HOME_MATCHDESC2_NEXTSEASONTIME  = "0201 Match Desc2 - Next Season Time";
	public const string HOME_MATCHDESC2_NOCLUBINFO  	= "0201 Match Desc2 - No Club Info";
	public const string HOME_MATCHDESC2_WAIT			= "0201 Match Desc2 - Wait";

	// cup major challenge
	public const string HOME_CUP_OUT						= "0201 Comp Cup - Out";
	/// <summary>
	/// HOME_CUP_OUT above and these use "Comp Cup" as their area. They are distinct from the 1201
	/// competition identifiers lower down.
	/// </summary>
	public const string HOME_CUP_GROUP						= "0201 Comp Cup - Group";
	public const string HOME_CUP_FINAL						= "0201 Comp Cup - Final";

	public const string HOME_POPUP_REFILL_ENERGY_TITLE	= "0201 Popup Refill Energy - Title";
	/// <summary>
	/// The refill titles name Energy or Condition in the area, while HOME_POPUP_REFILL_INFO_CONFIRM
	/// uses the shared "Popup Refill" area.
	/// </summary>
	public const string HOME_POPUP_REFILL_CONDITION_TITLE= "0201 Popup Refill Condition - Title";
	public const string HOME_POPUP_REFILL_INFO_CONFIRM	= "0201 Popup Refill - Info Confirm";
	/// <summary>
	/// This value uses "Popup Refill Condition" even though the field name does not mention
	/// condition.
	/// </summary>
	public const string HOME_POPUP_REFILL_INFO_AT_MAX   = "0201 Popup Refill Condition - Info At Max";

	public const string HOME_POPUP_ROUTINE_TITLE		= "0201 Popup Routine - Title";

	// fame
	public const string HOME_FAME_NEXT					= "0201 Fame - Next";
	
	// Menu Training
	public const string TRAINING_NAME					= "0301 Training - Name {0}";
	/// <summary>
	/// TRAINING_NAME above and the weather and workload identifiers each take one argument.
	/// string.Format(TRAINING_LOAD_NAME, "High") gives "0301 Workload - Name High".
	/// </summary>
	public const string TRAINING_WEATHER_DESC			= "0301 Weather - Desc {0}";
	public const string TRAINING_LOAD_NAME				= "0301 Workload - Name {0}";
	public const string TRAINING_LOAD_DESC				= "0301 Workload - Desc {0}";
	/// <summary>
	/// The animation and error identifiers have no placeholders and are complete as written.
	/// </summary>
	public const string TRAINING_ANIM_STAT				= "0301 Animation - Text Stat";
	public const string TRAINING_ANIM_TIME				= "0301 Animation - Text Time";
	public const string TRAINING_ANIM_POTENTIAL			= "0301 Animation - Text Potential";
	public const string TRAINING_ERROR_TYPE				= "0301 Error - Type";

	// MINI GAME
	public const string CHALLENGE_STAT					= "0401 Challenge - Stat";
	/// <summary>
	/// CHALLENGE_STAT above and these stamina, turn and skill identifiers share the 0401 group and
	/// "Challenge" area. The later challenge section reuses 0401 with other areas.
	/// </summary>
	public const string CHALLENGE_STAMINA_REDUCE		= "0401 Challenge - Stamina Reduce";
	public const string CHALLENGE_STAMINA_RECOVER		= "0401 Challenge - Stamina Recover";
	public const string CHALLENGE_STAMINA_VALUE			= "0401 Challenge - Stamina Value";
	public const string CHALLENGE_TURN_VALUE			= "0401 Challenge - Turn Value";
	public const string CHALLENGE_TURN_LEFT				= "0401 Challenge - Turn Left";
	public const string CHALLENGE_SKILL_RECOVER			= "0401 Challenge - Skill Recover";
	public const string CHALLENGE_SKILL_COST			= "0401 Challenge - Skill Cost";
	public const string CHALLENGE_SKILL_INCREASE		= "0401 Challenge - Skill Increase";
	public const string CHALLENGE_SKILL_DECREASE		= "0401 Challenge - Skill Decrease";

	/// <summary>
	/// The quest values use 0501 with the areas Main, City, Details and Challenge.
	/// QUEST_CONDREDUCE's value uses "Challenge", not "Details".
	/// </summary>
	public const string QUEST_STORYCOMPLETION			= "0501 Main - Completion";
	public const string QUEST_MAIN_TIME_LEFT			= "0501 Main - Time Left";
	public const string QUEST_GENERATION 				= "0501 City - Generation";
	public const string QUEST_SPECIAL_END				= "0501 City - Special End";
	public const string QUEST_CITY_DAYS					= "0501 City - Days";
	
	public const string QUEST_DETAILS_DONE				= "0501 Details - Done";
	public const string QUEST_ACTION_CHALLENGE			= "0501 Details - Action Challenge";
	public const string QUEST_ACTION_CLAIM				= "0501 Details - Action Claim";
	/// <summary>
	/// QUEST_ACTION_LINK and QUEST_ACTION_LOCK each take one argument:
	/// string.Format(QUEST_ACTION_LOCK, 2) gives "0501 Details - Lock 2".
	/// </summary>
	public const string QUEST_ACTION_LINK				= "0501 Details - Link {0}";
	public const string QUEST_ACTION_LOCK				= "0501 Details - Lock {0}";
	public const string QUEST_LOCK_JOINCLUB				= "0501 Details - Club Lock";
	public const string QUEST_CONDREDUCE 				= "0501 Challenge - Condition Reduce";

	/// <summary>
	/// The lottery values start with the kind (Card, Equipment or Consumable) rather than
	/// "Lottery". The submenu and quick-link sets each cover those same three kinds.
	/// </summary>
	public const string LOTTERY_CARD 					= "0601 Card - Submenu Name";
	public const string LOTTERY_EQUIPMENT 				= "0601 Equipment - Submenu Name";
	public const string LOTTERY_CONSUMABLE 				= "0601 Consumable - Submenu Name";
	public const string LOTTERY_LINK_CARD 				= "0601 Card - Quick Link";
	public const string LOTTERY_LINK_EQUIPMENT	 		= "0601 Equipment - Quick Link";
	public const string LOTTERY_LINK_CONSUMABLE 		= "0601 Consumable - Quick Link";
	public const string LOTTERY_ERROR_INFO 				= "0601 Error - Info";


	// Scene 0701
	public const string EQUIPMENT_MAIN_EQUIP			= "0701 Main - Action Name Equip";
	/// <summary>
	/// EQUIPMENT_MAIN_SELL and CARD_MAIN_SELL further down share the text after the group, "Main -
	/// Action Name Sell". Only the 0701 and 0801 groups tell them apart.
	/// </summary>
	public const string EQUIPMENT_MAIN_REMOVE			= "0701 Main - Action Name Remove";
	public const string EQUIPMENT_MAIN_SELL				= "0701 Main - Action Name Sell";
	public const string EQUIPMENT_TOTAL					= "0701 Main - Total Equip";

	// Scene 0701
	public const string EQUIPMENT_REQUIREMENT 			= "0701 General - Requirement";
	/// <summary>
	/// The fuse-confirmation identifiers share the long area "Popup Fuse Confirmation - Label".
	/// EQUIPMENT_FUSE_SELECTMAINCARD below instead uses the short "Fuse" area.
	/// </summary>
	public const string EQUIPMENT_BREAK_CHANCE			= "0701 Popup Fuse Confirmation - Label Break Chance";
	public const string EQUIPMENT_FUSE_DESTROY			= "0701 Popup Fuse Confirmation - Label Fuse Destroy";
	public const string EQUIPMENT_FUSE_REPAIR			= "0701 Popup Fuse Confirmation - Label Fuse Repair";
	public const string EQUIPMENT_FUSE_MAX				= "0701 Popup Fuse Confirmation - Label Fuse Max";
	public const string EQUIPMENT_REQ_LVL				= "0701 Popup Tooltip - Label Req Level";
	public const string EQUIPMENT_DURR_LOST				= "0701 Popup Upgrade Fail - Label Lost";
	public const string EQUIPMENT_ERROR_NO_ELEMENT		= "0701 Error - No Element";
	public const string EQUIPMENT_FUSE_SELECTMAINCARD	= "0701 Fuse - Select Main Card";

	// Scene 0801
	public const string CARD_MAIN_ACTIVATE 				= "0801 Main - Action Name Activate";
	/// <summary>
	/// The card identifiers use 0801 with several areas (Main, Levelup, Detail, General, Sort,
	/// Error). CARD_LEVEL_MAX's value is "0801 General - Label Max".
	/// </summary>
	public const string CARD_MAIN_SELL		 			= "0801 Main - Action Name Sell";
	public const string CARD_RANDOM_STAT				= "0801 Levelup - Random Stat";
	public const string CARD_ACTIVE_TIME				= "0801 Detail - Label Active Time";
	public const string CARD_COOLDOWN_TIME				= "0801 Detail - Label Cooldown Time";
	public const string CARD_LEVEL_MAX					= "0801 General - Label Max";
	/// <summary>
	/// The card sort keys are separate from SORT_GRADE and similar in the 0000 filter group and
	/// from the GOODS and CLUB sort keys. Each set has its own values.
	/// </summary>
	public const string CARD_SORT_RANK					= "0801 Sort - Rank";
	public const string CARD_SORT_LEVEL					= "0801 Sort - Level";
	public const string CARD_SORT_ELEMENT 				= "0801 Sort - Element";
	public const string CARD_SORT_NAME 					= "0801 Sort - Name";

	public const string CARD_ERROR_NO_MATERIAL			= "0801 Error - No Material";
	
	/// <summary>
	/// The capacity, expand and unlock-slot identifiers each come as Title and Info. The expand and
	/// unlock groups also have Confirm and Success variants, giving four values per group.
	/// </summary>
	public const string CARD_INVALID_CAPACITY_TITLE 	= "0801 Invalid Capacity - Title";
	public const string CARD_INVALID_CAPACITY_INFO 		= "0801 Invalid Capacity - Info";
	public const string CARD_INVALID_CAPACITY_TXTQTY 	= "0801 Invalid Capacity - TxtQty";
	
	public const string CARD_EXPAND_CONFIRM_TITLE 	= "0801 Expand Confirm - Title";
	public const string CARD_EXPAND_CONFIRM_INFO 	= "0801 Expand Confirm - Info";
	public const string CARD_EXPAND_SUCCESS_TITLE 	= "0801 Expand Success - Title";
	public const string CARD_EXPAND_SUCCESS_INFO 	= "0801 Expand Success - Info";
	
	public const string CARD_UNLOCKSLOT_CONFIRM_TITLE 	= "0801 Unlock Slot Confirm - Title";
	public const string CARD_UNLOCKSLOT_CONFIRM_INFO 	= "0801 Unlock Slot Confirm - Info";
	public const string CARD_UNLOCKSLOT_SUCCESS_TITLE 	= "0801 Unlock Slot Success - Title";
	public const string CARD_UNLOCKSLOT_SUCCESS_INFO 	= "0801 Unlock Slot Success - Info";

	// 0901 FAME
	public const string FAME_ALLTIME					= "0901 Fame - All";
	/// <summary>
	/// FAME_ALLTIME's value is "0901 Fame - All", shorter than the field name suggests.
	/// </summary>
	public const string FAME_LOCKED						= "0901 Fame - Locked";

	// 1101 CLUB
	public const string CLUB_PREMATCH 					= "1101 Main - Label Prematch";
	/// <summary>
	/// The club main and fixture identifiers share the 1101 group. CLUB_VS and CLUB_FIXTURE_VS
	/// differ in both area and case ("vs" and "VS").
	/// </summary>
	public const string CLUB_VS 						= "1101 Main - Label vs";
	public const string CLUB_ELECTION 					= "1101 Main - Label Election ongoing";
	public const string CLUB_APPLY 						= "1101 Main - Label Application open";
	public const string CLUB_FIXTURE_VS 				= "1101 Fixture - Label VS";
	public const string CLUB_LIVE 						= "1101 Fixture - Label Live";
	public const string CLUB_DELAYED 					= "1101 Fixture - Label Delayed";
	public const string CLUB_PREPARE 					= "1101 Fixture - Label Prepare";
	public const string CLUB_ENDED 						= "1101 Fixture - Label Ended";
	public const string CLUB_HOME 						= "1101 Fixture - Label Home";
	public const string CLUB_AWAY 						= "1101 Fixture - Label Away";

	/// <summary>
	/// CLUB_ACTION_APPLY and CLUB_ACTION_APPLY2 differ only by the trailing "2" in their labels.
	/// </summary>
	public const string CLUB_TO_ELECTION 				= "1101 Manager - Label to election";
	public const string CLUB_ACTION_APPLY 				= "1101 Manager - Action Name Apply";
	public const string CLUB_ACTION_APPLY2 				= "1101 Manager - Action Name Apply2";
	public const string CLUB_ACTION_VOTE 				= "1101 Manager - Action Name Vote";
	public const string CLUB_APPLY_CONFIRM 				= "1101 Manager - Apply Confirmation";
	public const string CLUB_VOTE_CONFIRM 				= "1101 Manager - Vote Confirmation";
	
	public const string CLUB_TROPHY_TITLE 				= "1101 Trophy - Label Title";
	public const string CLUB_TROPHY_DESC 				= "1101 Trophy - Label Club Desc";
	public const string CLUB_TROPHY_PLAYER 				= "1101 Trophy - Label Player Desc";
	
	public const string CLUB_NUMBER_DESC 				= "1101 Number - Label Desc";
	public const string CLUB_NUMBER_USED 				= "1101 Number - Label Info Used";
	public const string CLUB_NUMBER_SAVED 				= "1101 Number - Label Info Saved";
	
	public const string CLUB_PREMATCH_TITLE 			= "1101 Popup Prematch - Title";
	public const string CLUB_PREMATCH_INFO 				= "1101 Popup Prematch - Info";
	
	/// <summary>
	/// The win, lose and draw identifiers are one fixed string each. Choosing among them from a
	/// score is left to calling code.
	/// </summary>
	public const string CLUB_FIXTURE_WIN 				= "1101 Fixture - Match Score Win";
	public const string CLUB_FIXTURE_LOSE 				= "1101 Fixture - Match Score Lose";
	public const string CLUB_FIXTURE_DRAW 				= "1101 Fixture - Match Score Draw";

	public const string CLUB_SEASON_ELIMINATED 			= "1101 Season Stats - Eliminated";

	/// <summary>
	/// The formation identifiers all use the "Suggest" wording in their labels, although only the
	/// field names say FORMATION.
	/// </summary>
	public const string CLUB_FORMATION_COUNT_FORM		= "1101 Formation - Suggest Formation";
	public const string CLUB_FORMATION_COUNT_POS		= "1101 Formation - Suggest Position";
	public const string CLUB_FORMATION_UPDATE			= "1101 Formation - Suggest Update";

	public const string CLUB_MAIN_SUGGEST_COMPLETE		= "1101 Main - Suggest Complete";
	public const string CLUB_MAIN_SUGGEST_TIME			= "1101 Main - Suggest Time";
	public const string CLUB_MAIN_SUGGEST_INFOTITLE		= "1101 Main - Suggest Info Title";
	public const string CLUB_MAIN_SUGGEST_INFODESC		= "1101 Main - Suggest Info Description";

	public const string CLUB_NUMBER_SHIRTNAME			= "1101 Number - Shirt Name";
	public const string CLUB_NUMBER_SHIRTNUMBER			= "1101 Number - Shirt Number";
	public const string CLUB_NUMBER_SAVE				= "1101 Number - Save";
	public const string CLUB_NUMBER_UNAVAILABLE			= "1101 Number - Unavailable";

	public const string CLUB_SUGGEST_NOMATCH			= "1101 Suggest - No Match";
	public const string CLUB_SUGGEST_BUSLEFT			= "1101 Suggest - Bus Left";
	public const string CLUB_SUGGEST_ACTION_NAME		= "1101 Suggest - Action Name";
	public const string CLUB_SUGGEST_ACTION_TIME		= "1101 Suggest - Action Cooldown";
	public const string CLUB_SUGGEST_FAILTITLE			= "1101 Suggest - Failed Title";
	public const string CLUB_SUGGEST_FAILINFO			= "1101 Suggest - Failed Info";

	/// <summary>
	/// The club sort identifiers expand their abbreviated field names in the values; for example,
	/// CLUB_SORT_YCARD is "1101 Sort - Yellow Cards".
	/// </summary>
	public const string CLUB_SORT_NAME					= "1101 Sort - Player Name";
	public const string CLUB_SORT_RECPOS				= "1101 Sort - Rec Pos";
	public const string CLUB_SORT_POS					= "1101 Sort - Position";
	public const string CLUB_SORT_NUMBER				= "1101 Sort - Shirt Number";
	public const string CLUB_SORT_PREMATCH				= "1101 Sort - Pre Match";
	public const string CLUB_SORT_APPS					= "1101 Sort - Appearances";
	public const string CLUB_SORT_YCARD					= "1101 Sort - Yellow Cards";
	public const string CLUB_SORT_RCARD					= "1101 Sort - Red Cards";
	public const string CLUB_SORT_GOAL					= "1101 Sort - Goals";
	public const string CLUB_SORT_ASSIST				= "1101 Sort - Assists";
	public const string CLUB_SORT_TACKLE				= "1101 Sort - Tackle";
	public const string CLUB_SORT_SAVE					= "1101 Sort - Save";
	public const string CLUB_SORT_CLNSHEET				= "1101 Sort - Clean Sheet";
	public const string CLUB_SORT_MOM					= "1101 Sort - MoM";
	public const string CLUB_SORT_AVGRATING				= "1101 Sort - Avg Ratings";
	
	// 1301 SHOP EQUIPMENT
	public const string SHOPEQUIP_TIMELEFT				= "1301 Shop - Time Left";
	/// <summary>
	/// SHOPEQUIP_TIMELEFT above and SHOPEQUIP_PAGE have no placeholders, so any time or page number
	/// is not part of these values.
	/// </summary>
	public const string SHOPEQUIP_PAGE					= "1301 Shop - Page";

	// 1401 CONTRACT NEGOTIATION
	public const string CONTRACT_NEGOTIATION_SITUATION	= "1401 Situation Lv {0}";
	/// <summary>
	/// CONTRACT_NEGOTIATION_SITUATION above takes one argument, and this one takes two.
	/// string.Format(CONTRACT_NEGOTIATION_DETAIL, 2, "B") gives "1401 Situation Lv 2 - B"; with
	/// only one argument, string.Format throws FormatException.
	/// </summary>
	public const string CONTRACT_NEGOTIATION_DETAIL		= "1401 Situation Lv {0} - {1}";
	public const string CONTRACT_NEGOTIATION_RANDOM		= "1401 Offer - Random Pro Club";
	public const string CONTRACT_DETAIL_RANDOM_PRO		= "1401 Offer - Label Random Pro Club Detail";

	/// <summary>
	/// The offer and contract identifiers share the 1401 group and are fixed values.
	/// </summary>
	public const string CONTRACT_OFFER_POSITION			= "1401 Offer - Label Position";
	public const string CONTRACT_DEAR_PLAYER			= "1401 Contract - Label Dear Player";
	public const string CONTRACT_TITLE_NEGOTIATION		= "1401 Contract - Title Negotiation";
	public const string CONTRACT_TITLE_NON_NEGOTIATION	= "1401 Contract - Title Non Negotiation";
	public const string CONTRACT_SALARY_RANDOM			= "1401 Contract - Salary Random";
	
	public const string CONTRACT_POPUP_RESULT_DIRECT	= "1401 Popup Result - Direct Join";
	public const string CONTRACT_POPUP_RESULT_INFO		= "1401 Popup Result - Info Join";
	public const string CONTRACT_POPUP_RESULT_RAISE		= "1401 Popup Result - Raise Salary";

	/// <summary>
	/// The Pro and Amt newspaper sets are parallel: each has Title, Subtitle, Content1 and
	/// Content2, differing only in the "Pro" or "Amt" word.
	/// </summary>
	public const string CONTRACT_NEWS_PRO_TITLE			= "1401 Newspaper Pro - Title";
	public const string CONTRACT_NEWS_PRO_SUBTITLE		= "1401 Newspaper Pro - Subtitle";
	public const string CONTRACT_NEWS_PRO_CONTENT1		= "1401 Newspaper Pro - Content1";
	public const string CONTRACT_NEWS_PRO_CONTENT2		= "1401 Newspaper Pro - Content2";

	public const string CONTRACT_NEWS_AMT_TITLE			= "1401 Newspaper Amt - Title";
	public const string CONTRACT_NEWS_AMT_SUBTITLE		= "1401 Newspaper Amt - Subtitle";
	public const string CONTRACT_NEWS_AMT_CONTENT1		= "1401 Newspaper Amt - Content1";
	public const string CONTRACT_NEWS_AMT_CONTENT2		= "1401 Newspaper Amt - Content2";

	public const string CONTRACT_ERROR_NEGOTIATION		= "1401 Error - Nego Failed";
	public const string CONTRACT_ERROR_CONTRACT			= "1401 Error - Contract Failed";


	/// <summary>
	/// These four contract-content identifiers use the "Contract - Content" area.
	/// CONTRACT_NEGOTIATION_RANDOM above uses "Offer" instead.
	/// </summary>
	public const string CONTRACT_NEGOTIATION_PRO			= "1401 Contract - Content Pro";
	public const string CONTRACT_NEGOTIATION_AMATEUR		= "1401 Contract - Content Amateur";
	public const string CONTRACT_NEGOTIATION_RANDOM_PRO		= "1401 Contract - Content Random Pro";
	public const string CONTRACT_NEGOTIATION_RAISE			= "1401 Contract - Content Renegotiation Open";

	/// <summary>
	/// The summary identifiers form six outcome sets (Transfer, Failed, Reject, Success, Invalid,
	/// Amateur), each with Title, Content, InfoTitle and InfoDesc. A new outcome would need all
	/// four to stay parallel.
	/// </summary>
	public const string CONTRACT_SUMMARY_TITLE_TRANSFER			= "1401 Summary - Title Transfer";
	public const string CONTRACT_SUMMARY_CONTENT_TRANSFER		= "1401 Summary - Content Transfer";
	public const string CONTRACT_SUMMARY_INFOTITLE_TRANSFER		= "1401 Summary - InfoTitle Transfer";
	public const string CONTRACT_SUMMARY_INFODESC_TRANSFER		= "1401 Summary - InfoDesc Transfer";

	public const string CONTRACT_SUMMARY_TITLE_FAILED			= "1401 Summary - Title Failed";
	public const string CONTRACT_SUMMARY_CONTENT_FAILED			= "1401 Summary - Content Failed";
	public const string CONTRACT_SUMMARY_INFOTITLE_FAILED		= "1401 Summary - InfoTitle Failed";
	public const string CONTRACT_SUMMARY_INFODESC_FAILED		= "1401 Summary - InfoDesc Failed";

	public const string CONTRACT_SUMMARY_TITLE_REJECT			= "1401 Summary - Title Reject";
	public const string CONTRACT_SUMMARY_CONTENT_REJECT			= "1401 Summary - Content Reject";
	public const string CONTRACT_SUMMARY_INFOTITLE_REJECT		= "1401 Summary - InfoTitle Reject";
	public const string CONTRACT_SUMMARY_INFODESC_REJECT		= "1401 Summary - InfoDesc Reject";

	public const string CONTRACT_SUMMARY_TITLE_SUCCESS			= "1401 Summary - Title Success";
	public const string CONTRACT_SUMMARY_CONTENT_SUCCESS		= "1401 Summary - Content Success";
	public const string CONTRACT_SUMMARY_INFOTITLE_SUCCESS		= "1401 Summary - InfoTitle Success";
	public const string CONTRACT_SUMMARY_INFODESC_SUCCESS		= "1401 Summary - InfoDesc Success";

	public const string CONTRACT_SUMMARY_TITLE_INVALID			= "1401 Summary - Title Invalid";
	public const string CONTRACT_SUMMARY_CONTENT_INVALID		= "1401 Summary - Content Invalid";
	public const string CONTRACT_SUMMARY_INFOTITLE_INVALID		= "1401 Summary - InfoTitle Invalid";
	public const string CONTRACT_SUMMARY_INFODESC_INVALID		= "1401 Summary - InfoDesc Invalid";

	public const string CONTRACT_SUMMARY_TITLE_AMATEUR			= "1401 Summary - Title Amateur";
	public const string CONTRACT_SUMMARY_CONTENT_AMATEUR		= "1401 Summary - Content Amateur";
	public const string CONTRACT_SUMMARY_INFOTITLE_AMATEUR		= "1401 Summary - InfoTitle Amateur";
	public const string CONTRACT_SUMMARY_INFODESC_AMATEUR		= "1401 Summary - InfoDesc Amateur";

	/// <summary>
	/// CONTRACT_CONFIRM_TITLE and CONTRACT_CONFIRM_INFO are separate from CONFIRM_TITLE in the 0000
	/// group.
	/// </summary>
	public const string CONTRACT_CONFIRM_TITLE					= "1401 Confirm - Title";
	public const string CONTRACT_CONFIRM_INFO					= "1401 Confirm - Info";

	// sidejob
	// SCENE 1501
	public const string SIDEJOB_CONFIRMATION 			= "1501 Popup Confirmation - Label Info";
	/// <summary>
	/// SIDEJOB_CONFIRMATION above and the side-job identifiers mostly use 1501.
	/// SIDEJOB_RESULT_SCORING, SIDEJOB_RESULT_INFO, SIDEJOB_ACTIVE_SCORING and SIDEJOB_ACTIVE_DESC
	/// take one argument each.
	/// </summary>
	public const string SIDEJOB_RESULT_TITLE 			= "1501 Popup Result - Job Title";
	public const string SIDEJOB_RESULT_SCORING 			= "1501 Popup Result - Scoring {0}";
	public const string SIDEJOB_RESULT_INFO 			= "1501 Popup Result - Info {0}";
	public const string SIDEJOB_ACTIVE_RECORD 			= "1501 Content Active - Record";
	public const string SIDEJOB_ACTIVE_SCORING 			= "1501 Content Active - Scoring {0}";
	public const string SIDEJOB_ACTIVE_DESC 			= "1501 Content Active - Description {0}";
	/// <summary>
	/// This value and SIDEJOB_LOCKED use the group 1505 rather than 1501, so they will not match
	/// anything that filters on the 1501 prefix.
	/// </summary>
	public const string SIDEJOB_ACTIVE_LEVEL			= "1505 Content Active - Level";
	/// <summary>
	/// Needs two arguments separated by a space: string.Format(SIDEJOB_ONGOING, 3, 5) gives "1501
	/// Content Ongoing - Text 3 5".
	/// </summary>
	public const string SIDEJOB_ONGOING 				= "1501 Content Ongoing - Text {0} {1}";
	public const string SIDEJOB_LOCKED					= "1505 Content Locked - Info";

	/// <summary>
	/// The goods identifiers use 2401. GOODS_CONFIRMATION's text after the group, "Popup
	/// Confirmation - Label Info", is the same as SIDEJOB_CONFIRMATION's, so only the group prefix
	/// separates them.
	/// </summary>
	public const string GOODS_CONFIRMATION 				= "2401 Popup Confirmation - Label Info";
	public const string GOODS_RESULT 				 	= "2401 Popup Result - Label Info";
	public const string GOODS_SORT_QUANTITY 			= "2401 Sort - Quantity";
	public const string GOODS_SORT_CATEGORY 			= "2401 Sort - Category";
	public const string GOODS_SORT_NAME 				= "2401 Sort - Name";
	public const string GOODS_INFO_FULL 				= "2401 Info - Full";
	public const string GOODS_INFO_REPLENISH 			= "2401 Info - Replenish";
	public const string GOODS_EFFECT_ENERGY 			= "2401 Effect - Energy";
	public const string GOODS_EFFECT_CONDITION 			= "2401 Effect - Condition";
	/// <summary>
	/// The effect identifiers cover one effect (Energy or Condition), two, and Multiple 1 or 2 as
	/// separate fixed values. None of them takes a count argument.
	/// </summary>
	public const string GOODS_EFFECT_TWO 				= "2401 Effect - Two";
	public const string GOODS_EFFECT_MULTIPLE1 			= "2401 Effect - Multiple 1";
	public const string GOODS_EFFECT_MULTIPLE2 			= "2401 Effect - Multiple 2";

	// 4003 NEWSPAPER
	public const string INTRO_NEWSPAPER_TITLE			= "4003 Newspaper - Title";
	/// <summary>
	/// INTRO_NEWSPAPER_TITLE above and these intro newspaper identifiers use 4003 with the area
	/// "Newspaper". They are distinct from the 1401 "Newspaper Pro" and "Newspaper Amt" sets,
	/// though the labels repeat.
	/// </summary>
	public const string INTRO_NEWSPAPER_SUBTITLE		= "4003 Newspaper - Subtitle";
	public const string INTRO_NEWSPAPER_CONTENT1		= "4003 Newspaper - Content1";
	public const string INTRO_NEWSPAPER_CONTENT2		= "4003 Newspaper - Content2";

	// competition
	public const string COMP_SEASON_PRO					= "CompSeason Pro";
	/// <summary>
	/// COMP_SEASON_PRO above and the identifiers here have no four-digit group and no dash. Each is
	/// an area word such as "CompRound" followed by a space and a label.
	/// </summary>
	public const string COMP_SEASON_AMT					= "CompSeason Amateur";
	public const string COMP_GROUP_STAGE				= "CompRound GStage";
	public const string COMP_FINAL_STAGE				= "CompRound FinalStage";
	public const string COMP_MAIN_STAGE					= "CompRound MainStage";
	public const string COMP_FINAL						= "CompRound Final";
	public const string COMP_WINNER						= "CompRound Winner";

	/// <summary>
	/// The PRE_ templates put {0} directly after the label with no space:
	/// string.Format(PRE_OPP_REPORT, 3) gives "CompPre Opp3".
	/// </summary>
	public const string PRE_OPP_REPORT					= "CompPre Opp{0}";
	public const string PRE_SELF_REPORT					= "CompPre Self{0}";
	public const string PRE_ADVICE_TITLE				= "CompPre Title{0}";
	public const string PRE_ADVICE_DESC					= "CompPre Desc{0}";
	public const string PRE_MOTIVATION_TITLE			= "CompPre TitleMotivation{0}";
	public const string PRE_MOTIVATION_DESC				= "CompPre DescMotivation{0}";

	public const string COMP_NAME_INTRO					= "CompName Intro";
	public const string COMP_NAME_ROUND					= "CompName Round";
	public const string COMP_ROUND_MATCHCOUNT			= "CompRound MatchCount";

	// challenge
	public const string CHALLENGE_CLUB_INFO			= "0401 Main - Opponent Club Info";
	/// <summary>
	/// CHALLENGE_CLUB_INFO above and these reuse the 0401 group of the mini-game identifiers with
	/// the areas Main and Type. CHALLENGE_NAME, CHALLENGE_ACTION and CHALLENGE_TYPE_DESC take one
	/// argument each.
	/// </summary>
	public const string CHALLENGE_REQ_GEN			= "0401 Type - Label Req Gen";
	public const string CHALLENGE_NAME				= "0401 Type - Name {0}";
	public const string CHALLENGE_ACTION			= "0401 Type - Action {0}";
	public const string CHALLENGE_TYPE_DESC			= "0401 Type - Desc {0}";
	
	/// <summary>
	/// The log identifiers are fixed. CHALLENGE_IN_TYPE's value keeps the lower-case "in type".
	/// </summary>
	public const string CHALLENGE_WIN				= "0401 Log - Win";
	public const string CHALLENGE_LOSE				= "0401 Log - Lose";
	public const string CHALLENGE_ACTIVE			= "0401 Log - Active";
	public const string CHALLENGE_PASSIVE			= "0401 Log - Passive";
	public const string CHALLENGE_IN_TYPE			= "0401 Log - Label in type";
	
	/// <summary>
	/// The result identifiers share "Popup Result". CHALLENGE_ERROR_ENERGY uses the "Error" area.
	/// </summary>
	public const string CHALLENGE_RESULT_PLAYER		= "0401 Popup Result - Player Condition";
	public const string CHALLENGE_RESULT_OPPONENT	= "0401 Popup Result - Opponent Condition";
	public const string CHALLENGE_RESULT_FAME		= "0401 Popup Result - Label Fame";
	public const string CHALLENGE_RESULT_PENALTY	= "0401 Popup Result - Label Penalty";
	public const string CHALLENGE_ERROR_ENERGY		= "0401 Error - Energy";


	// Competition
	public const string COMPETITION_SEASON_NUMBER		= "1201 Competition - Season";
	/// <summary>
	/// COMPETITION_SEASON_NUMBER above and COMPETITION_TOP_PLAYER below use 1201. Only
	/// COMPETITION_TOP_PLAYER takes an argument: string.Format(COMPETITION_TOP_PLAYER, "Goals")
	/// gives "1201 Top Player - Goals".
	/// </summary>
	public const string COMPETITION_SEASON_NONE			= "1201 Competition - None";
	public const string COMPETITION_POS_OUT				= "1201 Position - Out";
	public const string COMPETITION_POS_NONE			= "1201 Position - None";
	public const string COMPETITION_PRIZE_COMP			= "1201 Prize - Competition";
	public const string COMPETITION_PRIZE_INDIVIDUAL	= "1201 Prize - Individual";
	public const string COMPETITION_TOP_PLAYER			= "1201 Top Player - {0}";
	
	/// <summary>
	/// The "Rules Title" identifiers have "Rules Desc" counterparts below for Format, Bench,
	/// Participant, Points and Win. Promotion and Relegation have titles only.
	/// </summary>
	public const string COMPETITION_TITLE_FORMAT		= "1201 Rules Title - Format";
	public const string COMPETITION_TITLE_BENCH			= "1201 Rules Title - Bench";
	public const string COMPETITION_TITLE_PARTICIPANT	= "1201 Rules Title - Participant";
	public const string COMPETITION_TITLE_POINTS		= "1201 Rules Title - Points";
	public const string COMPETITION_TITLE_WIN			= "1201 Rules Title - Win";
	public const string COMPETITION_TITLE_PROMOTION		= "1201 Rules Title - Promotion";
	public const string COMPETITION_TITLE_RELEGATION	= "1201 Rules Title - Relegation";
	
	/// <summary>
	/// Format descriptions come in four variants (Cup, Group, Final, League), each a separate fixed
	/// value rather than one template.
	/// </summary>
	public const string COMPETITION_DESC_FORMAT_CUP		= "1201 Rules Desc - Cup Format";
	public const string COMPETITION_DESC_FORMAT_GROUP	= "1201 Rules Desc - Group Format";
	public const string COMPETITION_DESC_FORMAT_FINAL	= "1201 Rules Desc - Final Format";
	public const string COMPETITION_DESC_FORMAT_LEAGUE	= "1201 Rules Desc - League Format";
	public const string COMPETITION_DESC_PARTICIPANT	= "1201 Rules Desc - Participant";
	public const string COMPETITION_DESC_BENCH			= "1201 Rules Desc - Bench";
	public const string COMPETITION_DESC_POINTS			= "1201 Rules Desc - Points";
	public const string COMPETITION_DESC_WIN			= "1201 Rules Desc - Win";
	public const string COMPETITION_DESC_NONE			= "1201 Rules Desc - None";
	
	/// <summary>
	/// COMPETITION_STANDING_CUP uses the "Standing" area, unlike the two "State" identifiers before
	/// it.
	/// </summary>
	public const string COMPETITION_STATE_QUALIFIED		= "1201 State - Qualified";
	public const string COMPETITION_STATE_WINNER		= "1201 State - Winner";
	public const string COMPETITION_STANDING_CUP		= "1201 Standing - Cup";

	// PRESS CONFERENCE

	public const string PRESSCONF_BUTTON_TAKE_QUESTION_UP			= "1013 PressConf - Button Take Question Up";
	/// <summary>
	/// PRESSCONF_BUTTON_TAKE_QUESTION_UP above and these press-conference identifiers use 1013. The
	/// take-question button has Up and Bottom values for both the normal and the cooldown case,
	/// plus a single Closed value.
	/// </summary>
	public const string PRESSCONF_BUTTON_TAKE_QUESTION_BOTTOM		= "1013 PressConf - Button Take Question Bottom";
	public const string PRESSCONF_BUTTON_TAKE_QUESTION_COOLDOWN_UP	= "1013 PressConf - Button Take Question Cooldown Up";
	public const string PRESSCONF_BUTTON_TAKE_QUESTION_COOLDOWN_BOTTOM	= "1013 PressConf - Button Take Question Cooldown Bottom";
	public const string PRESSCONF_BUTTON_TAKE_QUESTION_CLOSED			= "1013 PressConf - Button Take Question Closed";
	public const string PRESSCONF_PLACEHOLDER_NO_LATEST					= "1013 PressConf - Placeholder No Latest";
	public const string PRESSCONF_PLACEHOLDER_NO_SCROLLVIEW				= "1013 PressConf - Placeholder No Scroll View";
	public const string PRESSCONF_INFO_TAP_ANSWER						= "1013 PressConf - Info Tap to Answer";
	public const string PRESSCONF_POPUP_INFO_GAIN_SPIRIT				= "1013 PressConf - Popup Success Info Gain Spirit";
	public const string PRESSCONF_POPUP_INFO_NO_SPIRIT					= "1013 PressConf - Popup Success Info No Spirit";

	// PREVIEW
	public const string PREVIEW_MATCHNAME				= "1014 Preview - Match Name";
	/// <summary>
	/// PREVIEW_MATCHNAME above and these preview identifiers use 1014. The failed Title and Info
	/// pair uses the "Failed" area rather than "Preview".
	/// </summary>
	public const string PREVIEW_NONE					= "1014 Preview - None";
	public const string PREVIEW_MEMBERS					= "1014 Preview - Members";
	public const string PREVIEW_FAILED_TITLE			= "1014 Failed - Title";
	public const string PREVIEW_FAILED_INFO				= "1014 Failed - Info";

	// PREMIUM
	public const string PREMIUM_PRODUCT					= "1901 Premium - Product";

	// Match

	public const string MATCH_LOAD_ERROR_CONN						= "1012 Loading - Error Connection";
	/// <summary>
	/// MATCH_LOAD_ERROR_CONN above and these match identifiers use 1012 with the area "Loading".
	/// </summary>
	public const string MATCH_LOAD_ERROR_GENERAL					= "1012 Loading - Error General";
	public const string MATCH_LOAD_PREPARE							= "1012 Loading - Prepare";
	/// <summary>
	/// One argument: string.Format(MATCH_ROUND, 2) gives "1012 Field - Round 2".
	/// </summary>
	public const string MATCH_ROUND									= "1012 Field - Round {0}";

	public const string MATCH_LINEUP_POSITION						= "1012 Lineup - Position";

	/// <summary>
	/// The stats identifiers use "Mom" in mixed case here, while CLUB_SORT_MOM's value uses "MoM".
	/// The two strings are not equal under an ordinal comparison.
	/// </summary>
	public const string MATCH_STATS_YOU								= "1012 Stats - You";
	public const string MATCH_STATS_MOM								= "1012 Stats - Mom";
	public const string MATCH_STATS_TIME							= "1012 Stats - Time";

	public const string MATCH_INTRO_COMPDISPLAY						= "1012 Intro - Comp Display";

	/// <summary>
	/// The last identifier, with no placeholder. Like every other member, it is a compile-time
	/// constant, so changing its value only reaches referencing code when that code is recompiled.
	/// </summary>
	public const string MATCH_SCENE_PLAYERNAME						= "1012 Scene - Player Name";
}

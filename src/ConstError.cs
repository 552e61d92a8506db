/// <summary>
/// Maps each outcome name to a short code string: "#" followed by a number whose leading digit
/// marks a group, 1 for data, 2 for verification and session, 3 for the database, 4 for actions, 5
/// for login and binding, 6 for profile, 7 for game rules, 8 for in-app purchase and 9 for decoding
/// and threads. "#0" stands for no error. The last five constants begin with "$" instead, so their
/// first character separates them from the numeric codes.
/// </summary>
public class ConstError
{
	/// <summary>
	/// The only code without a four-digit number, so a success check has to compare against this
	/// exact value.
	/// </summary>
	public const string NO_ERROR							= "#0";
	public const string INCOMPLETE_DATA						= "#1001";
	public const string INCORRECT_DATA						= "#1002";
	public const string INCORRECT_RANDOM					= "#1003";
	
	public const string VERIFY_BATCH						= "#2001";
	public const string VERIFY_SIG							= "#2002";
	public const string VERIFY_SESSKEY						= "#2003";
	public const string LOGIN_TIME_LIMIT					= "#2004";
	public const string SESSION_PREMATURE					= "#2005";
	
	public const string MONGO_ERROR							= "#3001";
	public const string DATA_NOT_FOUND						= "#3002";
	public const string MONGO_INVALID_COLL					= "#3003";
	
	public const string ACT_UNKNOWN_LOGIN_TYPE				= "#4001";
	public const string ACT_FAILED							= "#4002";
	public const string ACT_PAIR_FORMAT_WRONG				= "#4003";
	/// <summary>
	/// Numbering in this group skips #4004, and the ETC group below skips #7004; no constant here
	/// uses either value.
	/// </summary>
	public const string ACT_UNKNOWN_MODULE					= "#4005";
	public const string ACT_UNKNOWN_ACTION					= "#4006";
	
	public const string LOGIN_GUID_EXISTS					= "#5001";
	public const string BIND_EMAIL_USED						= "#5002";
	public const string BIND_ACCOUNT_BINDED					= "#5003";
    public const string BIND_WRONG_PASSWORD                 = "#5004";

	public const string PROFILE_EXISTING_NAME				= "#6001";
	
	public const string ETC_DOLLAR_NOT_ENOUGH				= "#7001";
	public const string ETC_GOLD_NOT_ENOUGH					= "#7002";
	public const string ETC_COST_NOT_ENOUGH					= "#7003";
	public const string ETC_TEAMUP_TIME						= "#7005";
	public const string ETC_TEAMUP_EXISTS					= "#7006";
	public const string ETC_CARD_LEVEL_MAX					= "#7007";
	public const string ETC_GACHA_MACHINE						= "#7008";
	public const string ETC_RAND_RESULT						= "#7009";
	public const string ETC_INVALID_QUEST						= "#7010";
	public const string ETC_SIGNCONTRACT_FAIL					= "#7011";
	public const string ETC_CARD_QTY_OVER						= "#7012";
	public const string ETC_FEATURE_LOCKED					= "#7013";
	public const string ETC_SUGGEST_TIME						= "#7014";
	public const string ETC_INVALID_PREMATCH 					= "#7015";
	
	public const string IAP_RECEIPT_VERIFY					= "#8001";
	public const string IAP_UNKNOWN_PLATFORM					= "#8002";
	public const string IAP_EXISTING_TRANSID					= "#8003";
	public const string IAP_UNKNOWN_AMOUNT					= "#8004";
	
	public const string JSON_DECODE							= "#9001";
	public const string THREAD_EXCEPTION					= "#9002";
	
	
	/// <summary>
	/// Unlike the codes above, these values are words after "$", not numbers, so splitting off a
	/// leading digit to find a group does not apply to them.
	/// </summary>
	public const string COST_ENERGY							= "$energy";
	public const string COST_CONDITION						= "$condition";
	public const string COST_TRAIN_POINT						= "$trainpoint";
	public const string COST_CASH								= "$cash";
	public const string TRAINING_TYPE							= "$traintype";
}

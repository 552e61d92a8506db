/// <summary>
/// Codes for quest handling: integer quest states and update modes, string quest types, the action
/// categories that quest progress is counted against, RTQ_ codes, and the condition keys looked up
/// in quest details. All are plain constants with no enum, so nothing checks that a stored value is
/// one of them.
/// </summary>
public class ConstQuest
{
    // 任务状态
    public const int    STATE_NONE      = 0;
    /// <summary>
    /// The values run 0 to 3 in the order a quest passes through: none, then activated, completed
    /// and claimed.
    /// </summary>
    public const int    STATE_ACTIVATED = 1;
    public const int    STATE_COMPLETED = 2;
    public const int    STATE_CLAIMED   = 3;

    // 更新类型
    public const int    UPDATE_INC      = 0;
    /// <summary>
    /// Only 0 and 1 are defined as update modes.
    /// </summary>
    public const int    UPDATE_SET      = 1;

    // 任务类型
    public const string TYPE_LINEAR     = "linear";
    /// <summary>
    /// Quest types are lower-case strings, so a comparison must use the same case.
    /// </summary>
    public const string TYPE_SIDE       = "side";

    // 任务子类别
    public const string CAT_DOREGEN             = "doregeneration";
    /// <summary>
    /// Category values are lower case with no separators, and some differ from their names:
    /// CAT_CHALLENGENPC is "doquestchallenge" and CAT_EVOLVECARD is "doevolvecard", so match on the
    /// value, not the name.
    /// </summary>
    public const string CAT_USESPORTSLAB        = "usesportslab";
    public const string CAT_USESKILLCARD        = "useskillcard";
    public const string CAT_ADDCARDEXP          = "addcardexp";
    public const string CAT_EVOLVECARD          = "doevolvecard";
    public const string CAT_USEEQUIPMENT        = "useequipment";
    public const string CAT_REPAIREQUIPMENT     = "repairequipment";
    public const string CAT_FUSEEQUIPMENT       = "fuseequipment";
    public const string CAT_DOTRAINSTATS        = "dotrainstats";
    public const string CAT_USECONSUMABLE       = "useconsumable";
    public const string CAT_WATCHMATCH          = "watchmatch";
    public const string CAT_STARTSIDEJOB        = "startsidejob";
    public const string CAT_CHECKCOMPLETEDSIDEJOBS  = "checkcompletedsidejobs";
    public const string CAT_SUBMITINTERVIEWANSWER   = "submitinterviewanswer";
    public const string CAT_SUGGESTCLUBFORMATIONLINEUP = "suggestclubformationlineup";
    public const string CAT_DOSIGNCONTRACTRAISESALARY = "dosigncontractraisesalary";
    public const string CAT_SETSHIRTNUMBERSELF = "setshirtnumberself";
    public const string CAT_BUYSHOPEQUIPMENTS = "buyshopequipments";
    public const string CAT_CHALLENGENPC = "doquestchallenge";

    /// <summary>
    /// RTQ_ values are upper case, unlike the CAT_ strings, and the PvP ones are shortened
    /// ("DOPVPCHL", "WINPVPCHL"); string == compares case-sensitively, so the exact text matters.
    /// </summary>
    public const string RTQ_WATCHCLUBMATCH      = "WATCHCLUBMATCH";
    public const string RTQ_DOCHALLENGEPVP      = "DOPVPCHL";
    public const string RTQ_WINCHALLENGEPVP     = "WINPVPCHL";

    // 任务细项
    public const string COND_FIRSTWATCH = "firstclubwatch";
    /// <summary>
    /// Several keys differ from their names: COND_NEWRANK is "get_rank", COND_RWDFAME is
    /// "rwd_reputation", COND_MAXLEVEL is "to_maxlvl" and COND_ISLEVELUP is "is_lvlup".
    /// </summary>
    public const string COND_ITEMID     = "item_id";
    public const string COND_LEVEL      = "level";
    public const string COND_RANK       = "rank";
    public const string COND_WINRESULT  = "win_result";
    public const string COND_CATEGORY   = "category";
    public const string COND_GRADE      = "grade";
    public const string COND_NAME       = "name";
    public const string COND_INCSTAT    = "inc_stat";
    public const string COND_PREMIUM    = "premium";
    public const string COND_PERSONAL   = "personal";
    public const string COND_NEWRANK    = "get_rank";
    public const string COND_TARGETSLOT = "target_slot";
    public const string COND_MAXLEVEL   = "to_maxlvl";
    public const string COND_ISLEVELUP  = "is_lvlup";
    public const string COND_CODE       = "code";
    public const string COND_SCORE      = "score";
    public const string COND_RWDCASH    = "rwd_cash";
    public const string COND_RWDEXP     = "rwd_exp";
    public const string COND_RWDFAME    = "rwd_reputation";
    public const string COND_LOAD       = "load";
    public const string COND_RAISED     = "raised";
    public const string COND_NUMBER     = "number";
    public const string COND_EQPLEVEL   = "equiplevel";
    public const string COND_CASH       = "cash";
    public const string COND_LEVELUPCOUNT = "lvlupcount";
    public const string COND_DURABILITY = "durability";
    public const string COND_DEFAULT    = "default";
}

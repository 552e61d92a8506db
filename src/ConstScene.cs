/*
 * Names game screens in two ways: an enum of screen ids, and scene name strings, each starting
 * with a four-digit number. The two lists do not pair up one to one: splash, login, loading,
 * registration, transition, downloading and cutscene scenes have no id, CUSTOM has no scene name,
 * and there are two fame ids but a single FAME name.
 */
using UnityEngine;

public class ConstScene
{
    /// <summary>
    /// Members take values from 0 up in declaration order (CUSTOM 0, HOME 1, up to FAME_LEADERBOARD
    /// 20), so adding or moving a member shifts the numbers of every later one wherever an id is
    /// kept as an int.
    /// </summary>
    public enum SceneID
    {
        CUSTOM,
        HOME,
        TRAINING,
        CHALLENGE,
        QUEST,
        LOTTERY,
        CARD,
        PREVIEW,
        MATCH,
        CLUB,
        PREMIUM,
        EQUIPMENT,
        CONSUMABLES,
        COMPETITION,
        CONTRACT,
        GIFTBOX,
        SHOP_EQUIP,
        SIDEJOB,
        PRESS_CONFERENCE,
        FAME_STATUS, // fame -> 自分の評判
        FAME_LEADERBOARD, // leaderboard -> ランキング
    }
    // Scene names   
    public const string SPLASH          = "0101 Splash Screen";
	public const string LOGIN           = "0102 Login Screen";
	public const string LOADING         = "0103 Loading Screen";
	public const string CREATEAVATAR    = "0104 Registration Screen";
	/// <summary>
	/// The value is spelled "Transtition"; a scene name string must match the scene's name exactly,
	/// so it stays as written.
	/// </summary>
	public const string TRANSITION      = "0105 Scene Transtition";
	public const string DOWNLOADING     = "0106 Downloading Screen";
	public const string HOME            = "0201 Home Screen";
	public const string CONTRACT        = "1401 Contract Screen";
	public const string CLUB            = "1101 Club Screen";
	public const string MATCH           = "1012 Match Screen";
	public const string COMPETITION     = "1201 Competition Screen";
	public const string PREVIEW         = "1014 Preview Match";
	public const string PRESS_CONFERENCE= "1013 Press Conference";
	public const string QUEST           = "0501 Quest Screen";
	public const string TRAINING        = "0301 Training Screen";
	public const string CHALLENGE       = "0401 Challenge Screen";
	public const string CARD            = "0801 Skill Card Screen";
	public const string LOTTERY         = "0601 Lottery Screen";
	public const string EQUIPMENT       = "0701 Equipment Screen";
	public const string CONSUMABLES     = "2401 Goods Screen";
	public const string GIFTBOX         = "2301 Gift Box Screen";
    public const string PREMIUM         = "1901 Premiums";
	public const string SHOP_EQUIP      = "1301 Shop Equipment Screen";
	public const string SIDEJOB         = "1501 Sidejob Screen";
	public const string FAME            = "0901 Fame Screen";
	// Cut Scene
	public const string INTRO_COMICPANELS = "4001 Story Cutscene";
	/// <summary>
	/// Cutscene scenes use the 4000 numbers; 4001, 4003 and 4004 are the ones named here.
	/// </summary>
	public const string INTRO_LEVELUP   = "4003 Introduction Level Up";
	public const string INTRO_CUTSCENE  = "4004 Introduction Cutscene";
}

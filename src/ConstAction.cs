#pragma warning disable 1591

/// <summary>
/// Every value is lower case and holds exactly one dot, and no two constants share a value, so a
/// received action string maps back to at most one name here.
/// </summary>
public class ConstAction
{
	/// <summary>
	/// In this group the part after the dot is the constant name lower-cased with the PROFILE_
	/// prefix dropped, e.g. PROFILE_REGISTERNAME gives "profile.registername".
	/// </summary>
	public const string PROFILE_REGISTERNAME						= "profile.registername";
	public const string PROFILE_CREATEINITIALAVATARANDPOS			= "profile.createinitialavatarandpos";
	public const string PROFILE_DOTRAINSTATS						= "profile.dotrainstats";
	public const string PROFILE_GETUSERSELFALLDATA					= "profile.getuserselfalldata";
	public const string PROFILE_GETUSERHOMEHUBDATA					= "profile.getuserhomehubdata";
	public const string PROFILE_GETUSERGIFTS						= "profile.getusergifts";
	public const string PROFILE_GETDATAUSERS						= "profile.getdatausers";
	public const string PROFILE_DOREGENERATION						= "profile.doregeneration";
	public const string PROFILE_UPDATEINTROPHASE					= "profile.updateintrophase";
	public const string PROFILE_BINDACCOUNTFROMOPTIONS			= "profile.bindaccountfromoptions";
	public const string PROFILE_LOADEXISTINGBINDACCOUNTFROMOPTIONS= "profile.loadexistingbindaccountfromoptions";
	public const string PROFILE_GENERATETRANSFERCODE				= "profile.generatetransfercode";
    public const string PROFILE_GETLEADERBOARDRANK                  = "profile.getleaderboardrank";

	public const string CARD_USESKILLCARD							= "card.useskillcard";
	public const string CARD_ADDCARDEXP								= "card.addcardexp";
	public const string CARD_DOEVOLVECARD							= "card.doevolvecard";
	public const string CARD_SELLCARDS								= "card.sellcards";
	public const string CARD_EXPANDMAXCARDQTY						= "card.expandmaxcardqty";
	public const string CARD_UNLOCKCARDSLOT						= "card.unlockcardslot";
	
	public const string EQUIPMENT_USEEQUIPMENT						= "equipment.useequipment";
	public const string EQUIPMENT_REMOVEEQUIPMENT					= "equipment.removeequipment";
	public const string EQUIPMENT_FUSEEQUIPMENT						= "equipment.fuseequipment";
	public const string EQUIPMENT_SELLEQUIPMENTS						= "equipment.sellequipments";
	public const string EQUIPMENT_REPAIREQUIPMENT					= "equipment.repairequipment";

	public const string CONSUMABLE_USECONSUMABLE						= "consumable.useconsumable";
	public const string CONSUMABLE_CLAIMSINGLEGIFT					= "consumable.claimsinglegift";
	public const string CONSUMABLE_CLAIMALLGIFTS						= "consumable.claimallgifts";
	
	public const string QUEST_CHANGECITY								= "quest.changecity";
	public const string QUEST_UPDATECURRACTIVESET					= "quest.updatecurractiveset";
	public const string QUEST_CLAIMREWARDS							= "quest.claimrewards";
	/// <summary>
	/// This value is not the name lower-cased: the action word is "doquestchallenge", so code that
	/// matches on strings must use the value, not a form built from the name.
	/// </summary>
	public const string QUEST_DOCHALLENGE							= "quest.doquestchallenge";
	public const string QUEST_WATCHMATCH							= "quest.watchmatch";
	/// <summary>
	/// The action word here, "checkcompletedroutinequests", is longer than the name suggests.
	/// </summary>
	public const string QUEST_CHECKROUTINE							= "quest.checkcompletedroutinequests";
	
	public const string CLUB_GETCONTRACTOFFERS						= "club.getcontractoffers";
	public const string CLUB_DONEGOTIATESALARY						= "club.donegotiatesalary";
	public const string CLUB_DOSIGNCONTRACTNEWCLUB					= "club.dosigncontractnewclub";
	public const string CLUB_DOSIGNCONTRACTRANDOMPROCLUB				= "club.dosigncontractrandomproclub";
	public const string CLUB_DOSIGNCONTRACTRAISESALARY				= "club.dosigncontractraisesalary";
	public const string CLUB_GETDATACLUB								= "club.getdataclub";
	public const string CLUB_GETCLUBFIXTURES							= "club.getclubfixtures";
	public const string CLUB_APPLYELECTIONCANDIDATE					= "club.applyelectioncandidate";
	public const string CLUB_VOTEELECTIONCANDIDATE					= "club.voteelectioncandidate";
	public const string CLUB_DOSAVELINEUP								= "club.dosavelineup";
    public const string CLUB_SETSHIRTNUMBERSELF 						= "club.setshirtnumberself";
	public const string CLUB_GETPREMATCHDATA							= "club.getprematchdata";
	public const string CLUB_READJOINCLUBNEWS							= "club.readjoinclubnews";
	/// <summary>
	/// Ends like PROFILE_GETUSERHOMEHUBDATA but holds a different value, "club.getclubselfhubdata",
	/// so the two constants are not interchangeable.
	/// </summary>
	public const string CLUB_GETUSERHOMEHUBDATA						= "club.getclubselfhubdata";
    public const string CLUB_SUGGESTCLUBFORMATIONLINEUP                = "club.suggestclubformationlineup";

	public const string CHALLENGE_GETCHALLENGELIST					= "challenge.getchallengelist";
	public const string CHALLENGE_GETCHALLENGELOGS						= "challenge.getchallengelogs";
	public const string CHALLENGE_DOCHALLENGE							= "challenge.dochallenge";
	public const string CHALLENGE_SETCHALLENGETYPE						= "challenge.setchallengetype";
	/// <summary>
	/// The value spells out "dorefreshchallengersdata", which the shortened name does not match
	/// word for word.
	/// </summary>
	public const string CHALLENGE_DOREFRESHDATA						= "challenge.dorefreshchallengersdata";
	
	public const string MAIL_GETUSERMAILS								= "mail.getusermails";
	public const string MAIL_DELETESPECIFICMAIL						= "mail.deletespecificmail";
	
	public const string PREMIUM_REFILLENERGY							= "premium.refillenergy";
	public const string PREMIUM_REFILLCONDITION						= "premium.refillcondition";
	public const string PREMIUM_GETSHOPEQUIPMENTSDATA					= "premium.getshopequipmentsdata";
	public const string PREMIUM_BUYSHOPEQUIPMENTS						= "premium.buyshopequipments";
	public const string PREMIUM_USESPORTSLAB							= "premium.usesportslab";
	/// <summary>
	/// Android and iOS purchases use separate action strings within the premium group.
	/// </summary>
	public const string PREMIUM_ANDROIDIAP							= "premium.androidiap";
	public const string PREMIUM_IOSIAP								= "premium.iosiap";
	
	/// <summary>
	/// The action word is "startsidejob", not "startdojob" as the name reads.
	/// </summary>
	public const string SIDEJOBS_STARTDOJOB							= "sidejobs.startsidejob";
	public const string SIDEJOBS_CHECKCOMPLETEDJOBS					= "sidejobs.checkcompletedsidejobs";
	
	public const string ANALYTICS_TRACKWATCHMATCHSTANDARD				= "analytics.trackwatchmatchstandard";
	public const string ANALYTICS_TRACKCUTSCENEREADTIME				= "analytics.trackcutscenereadtime";
	
	
	/// <summary>
	/// The action word reads "getdatacomp", with its parts in the reverse order of GETCOMPDATA in
	/// the name.
	/// </summary>
	public const string COMPETITION_GETCOMPDATA						= "competition.getdatacomp";
	public const string COMPETITION_GETINTERVIEWDATA					= "competition.getinterviewdata";
	public const string COMPETITION_SUBMITINTERVIEWANSWER				= "competition.submitinterviewanswer";
}

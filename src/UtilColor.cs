/*
 * Holds one palette object whose public fields are filled once in the constructor and then read by
 * interface code, plus lookups that turn a game value into a colour. GetInstance creates the
 * palette on its first call and hands the same object to every caller until Destroy clears it; the
 * next call then builds a fresh one. The instance lookups for condition, rating and competition
 * read fields of that object. The static lookups build their colours inline and need no instance.
 * Each field holds either a Color value or a bracketed hex tag string spliced into label text.
 */
using System.Collections.Generic;
using UnityEngine;
using TodoStatus = TodoContent;

/// <summary>
/// Has no base class, so it is created with new and is not tied to any scene object. The
/// constructor is public, so new UtilColor() gives an independent palette, not the shared one.
/// </summary>
public class UtilColor
{
    /// <summary>
    /// Shared palette; null until the first GetInstance call, and null again after Destroy.
    /// </summary>
    private static UtilColor Instance = null;

    public string colorDefault;

    /// <summary>
    /// Four condition bands chosen by getColorCondition: very low below 25, low below 50, normal
    /// below 80, high from 80 up.
    /// </summary>
    public Color colorCondVeryLow;
    public Color colorCondLow;
    public Color colorCondNormal;
    public Color colorCondHigh;

    /// <summary>
    /// Card colours keyed by card type name. The constructor gives each of the three dictionaries
    /// the same seven keys. Keys compare case-sensitively, and reading a key that isn't there
    /// throws KeyNotFoundException, so a new card type needs an entry in all three.
    /// </summary>
    public Dictionary <string, Color> colorCardBorder;
    public Dictionary <string, Color> colorCardHeader;
    public Dictionary <string, Color> colorCardBackground;

    /// <summary>
    /// Rating bands: each band has a flat colour plus a Btm/Top gradient pair. getColorRating,
    /// getColorRatingGradBtm and getColorRatingGradTop pick among them using the same thresholds.
    /// </summary>
    public Color colorRatingRed;
    public Color colorRatingBtmRed;
    public Color colorRatingTopRed;
    public Color colorRatingYellow;
    public Color colorRatingBtmYellow;
    public Color colorRatingTopYellow;
    public Color colorRatingWhite;
    public Color colorRatingBtmWhite;
    public Color colorRatingTopWhite;
    public Color colorRatingGreen;
    public Color colorRatingBtmGreen;
    public Color colorRatingTopGreen;
    public Color colorRatingBlue;
    public Color colorRatingBtmBlue;
    public Color colorRatingTopBlue;

    public Color colorMatchPhaseDisabled;
    public Color colorMatchPhaseActive;
    public Color colorMatchDescTopNormal;
    public Color colorMatchDescTopPostponed;
    public Color colorMatchDescTopPreparing;
    public Color colorMatchDescBtmNormal;
    public Color colorMatchDescBtmPreparing;
    public Color colorPagingCurrent;
    public Color colorPagingDefault;
    public Color colorLabelSelf;
    public Color colorLabelDefault;
    public Color colorOut;
    public Color colorParticipate;
    public Color colorClubSelf;
    public Color colorDelayed;
    public Color colorPrepare;
    public Color colorLive;
    public Color colorEnded;
    /// <summary>
    /// Two-entry arrays filled in the constructor; only indexes 0 and 1 are valid.
    /// </summary>
    public Color[] colorPromoted;
    public Color[] colorRelegated;
    /// <summary>
    /// Three-entry competition arrays that getCompetitionColor returns as they are. A caller
    /// writing into a returned array therefore changes the shared palette for everyone.
    /// </summary>
    public Color[] colorCHAMPIONS;
    public Color[] colorWINNERS;
    public Color[] colorCOMMUNITY;
    public Color[] colorCHARITY;
    /// <summary>
    /// These three have field initializers, but the constructor assigns them again. Initializers
    /// run before the constructor body, so the constructor's values are the ones that stay, and
    /// editing only an initializer changes nothing.
    /// </summary>
    public Color colorCompCupDefault = new Color(0.2f, 0.2f, 0.2f);
    public Color colorCompCupWin = new Color(0.36f, 0.36f, 0.36f);
    public Color colorCompCupTrueWin = new Color(0.0f, 0.57f, 0.47f);
    public Color compBGRegular;
    public Color compFGRegular;
    public Color compBGEmpty;
    public Color compFGEmpty;
    /// <summary>
    /// Two arrays of five entries each, so one index in 0 to 4 works for both; any other index
    /// throws IndexOutOfRangeException.
    /// </summary>
    public Color[] colorCommitmentTop;
    public Color[] colorCommitmentBtm;

    public Color colorProgressionFgDefault;
    public Color colorProgressionFooterDefault;
    public Color colorProgressionFgEliminated;
    public Color colorProgressionFooterEliminated;

    public Color colorNextMatch;
    public Color colorPostponed;

    public Color colorTrainStat;
    public Color colorTrainTime;

    public Color colorWinGrad1;
    public Color colorWinGrad2;
    public Color colorLoseGrad1;
    public Color colorLoseGrad2;

    public Color colorBGOpp;
    public Color colorBGNormal;

    public Color colorElectionFGDisable;
    public Color colorElectionEnabled;
    public Color colorElectionDisabled;

    public Color colorEquipmentElement;

    public Color colorHomeMatchNormal1;
    public Color colorHomeMatchNormal2;
    public Color colorHomeMatchError1;
    public Color colorHomeMatchError2;

    public Color colorPinNormal;
    public Color colorPinMax;

    public Color colorRegistrationActive;
    public Color colorRegistrationInactive;
    public Color colorRegistrationProgress;
    public Color colorRegistrationFinish;

    /// <summary>
    /// These are tag strings, not Color values: a bracketed six-digit hex code placed into label
    /// text. Several fields hold the same code, but each is a separate string, so changing one
    /// leaves the others alone.
    /// </summary>
    public string colorStatBoosted;
    public string colorStatReduced;
    public string colorStatCap;
    public string colorStatOther;
    public string colorStatUpgrade;
    public string colorLogPlus;
    public string colorLogMinus;
    public string colorResultPlus;
    public string colorResultMinus;
    public string colorCondValue;
    public string colorClubWin;
    public string colorClubDraw;
    public string colorClubLose;
    public string colorManagerVacant;
    public string colorManagerName;
    public string colorPatienceLv1;
    public string colorPatienceLv2;
    public string colorPatienceLv3;
    public string colorDurrFull;
    public string colorDurrValue;
    public string colorDurrMax;
    public string colorEqpPlus;
    public string colorEqpMinus;
    public string colorEqpCount;
    public string colorMainFuseNone;
    public string colorMainFuseSelected;
    public string colorQuestProgress;
    public string colorQuestCompletion;
    public string colorCapacityMax;
    public string colorCapacityNormal;
    public string colorTimeDefault;
    public string colorTimeCooldown;
    public string colorTimeActive;

    public Color colorPageActive;
    public Color colorPageInactive;

    public Color colorSpiritDiffPlus;
    public Color colorSpiritDiffMinus;

    public Color colorPressConfArrowHome;
    public Color colorPressConfArrowAway;

    public Color colorSkillBGSelf;
    public Color colorSkillBaseSelf;
    public Color colorSkillBGVs;
    public Color colorSkillBaseVs;

    public Color colorSTIncrease;
    public Color colorSTDecrease;

    public Color colorATypeAggresive;
    public Color colorATypeTrick;
    public Color colorATypeDefensive;

    public Color colorDamageNormal;
    public Color colorDamageIncreased;
    public Color colorDamageDecreased;

    public Color colorMatchGeneral;
    public Color colorMatchGeneralNumber;
    public Color colorMatchEnable;
    public Color colorMatchDisable;
    /// <summary>
    /// The flat match-rating colours differ from colorRatingRed and its siblings, and no lookup in
    /// this class reads them.
    /// </summary>
    public Color colorMatchRatingRed;
    public Color colorMatchRatingYellow;
    public Color colorMatchRatingWhite;
    public Color colorMatchRatingGreen;
    public Color colorMatchRatingBlue;
    public Color colorMatchRatingTitleRed;
    public Color colorMatchRatingTitleYellow;
    public Color colorMatchRatingTitleWhite;
    public Color colorMatchRatingTitleGreen;
    public Color colorMatchRatingTitleBlue;
    public Color colorMatchConditionRed;
    public Color colorMatchConditionOrange;
    public Color colorMatchConditionYellow;
    public Color colorMatchConditionGreen;
    public Color colorMatchRatingBtmRed;
    public Color colorMatchRatingTopRed;
    public Color colorMatchRatingBtmYellow;
    public Color colorMatchRatingTopYellow;
    public Color colorMatchRatingBtmWhite;
    public Color colorMatchRatingTopWhite;
    public Color colorMatchRatingBtmGreen;
    public Color colorMatchRatingTopGreen;
    public Color colorMatchRatingBtmBlue;
    public Color colorMatchRatingTopBlue;
    public Color colorMatchStatSigYou;
    public Color colorMatchStatSigMom;
    public Color colorMatchStatHlgYou;
    public Color colorMatchStatHlgMom;
    public Color colorMatchStatLblYou;
    public Color colorMatchStatLblMom;

    public Color colorSuggestComplete;
    public Color colorSuggestWaiting;

    public Color colorNumberSave;
    public Color colorNumberError;

    public Color colorCardLevelup;

    /// <summary>
    /// A second group of tag strings in the same bracketed form as the group above.
    /// </summary>
    public string colorCardPreview;
    public string colorContact;
    public string colorEmail;
    public string colorScenarioCyan;
    public string colorScenarioYellow;
    public string colorScenarioRed;
    public string colorScenarioGray;
    public string colorScenarioGreen;

    /// <summary>
    /// Fills every field. It runs once per instance, so the palette from GetInstance keeps these
    /// values until a field is assigned or Destroy lets a new palette be built.
    /// </summary>
    public UtilColor()
    {
        colorDefault    = "[-]";

        // The three-float Color constructor takes components from 0 to 1 and sets alpha to 1.
        colorCondVeryLow   = new Color(1.0f, 0.0f, 0.0f);   // FF0000FF
        colorCondLow       = new Color(1.0f, 0.6f, 0.0f);   // FF9900FF
        colorCondNormal    = new Color(1.0f, 1.0f, 0.0f);   // FFFF00FF
        colorCondHigh      = new Color(0.0f, 1.0f, 0.0f);   // 00FF00FF

        // Each dictionary is created before its keys are set. Assigning through the indexer adds a
        // key or overwrites it, so writing the same key twice here would silently keep the last
        // value.
        colorCardBorder = new Dictionary<string, Color> ();
        colorCardBorder ["composure"] = new Color32( 227, 227, 253, 255 ); // E3E3FD FF
        colorCardBorder ["passion"] = new Color32 ( 229, 0, 32, 255 );    // E50020 FF
        colorCardBorder ["spirit"] = new Color32 ( 14, 182, 0, 255 );     // 0EB600 FF
        colorCardBorder ["loyalty"] = new Color32 ( 142, 82, 199, 255 );   // 8E52C7 FF
        colorCardBorder ["courage"] = new Color32 ( 252, 185, 9, 255 );    // FCB909 FF
        colorCardBorder ["intelligent"] = new Color32 ( 0, 171, 255, 255 ); // 00ABFF FF
        colorCardBorder ["wickedness"] = new Color32 ( 99, 99, 99, 255 );   // 636363 FF
        
        colorCardHeader = new Dictionary<string, Color> ();
         colorCardHeader ["composure"] = new Color32( 141, 170, 214, 255 ); // 8DAAD6 FF
         colorCardHeader ["passion"] = new Color32 ( 180, 0, 25, 255 );     // B40019 FF
         colorCardHeader ["spirit"] = new Color32 ( 0, 150, 0, 255 );      // 009600 FF
         colorCardHeader ["loyalty"] = new Color32 ( 100, 10, 188, 255 );   // 640ABC FF
         colorCardHeader ["courage"] = new Color32 ( 190, 140, 0, 255 );    // BE8C00 FF
         colorCardHeader ["intelligent"] = new Color32 ( 0, 120, 210, 255 ); // 0078D2 FF
         colorCardHeader ["wickedness"] = new Color32 ( 90, 90, 90, 255 );    // 5A5A5A FF

        colorCardBackground = new Dictionary<string, Color> ();
         colorCardBackground ["composure"] = new Color32( 80, 80, 80, 255 ); // 505050 FF
         colorCardBackground ["passion"] = new Color32 ( 73, 0, 10, 255 );   // 49000A FF
         colorCardBackground ["spirit"] = new Color32 ( 11, 47, 0, 255 );    // 0B2F00 FF
         colorCardBackground ["loyalty"] = new Color32 ( 46, 0, 75, 255 );   // 2E004B FF
         colorCardBackground ["courage"] = new Color32 ( 58, 42, 0, 255 );   // 3A2A00 FF
         colorCardBackground ["intelligent"] = new Color32 ( 0, 41, 58, 255 ); // 00293A FF
         colorCardBackground ["wickedness"] = new Color32 ( 36, 36, 36, 255 ); // 242424 FF

        // A Color32 converts to Color on assignment by dividing each byte by 255, so 76 becomes
        // about 0.298. The lines built with the float Color constructor give their 0 to 1
        // components directly.
        colorRatingRed        = new Color32( 255, 76, 76,     255 ); // FF4C4C FF
        colorRatingBtmRed     = new Color(1.000f, 0.610f, 0.520f);   // FF9C85 FF
        colorRatingTopRed     = new Color(0.960f, 0.220f, 0.070f);   // F53812 FF
        colorRatingYellow     = new Color32( 255, 222, 0,     255 ); // FFDE00 FF
        colorRatingBtmYellow  = new Color(1.000f, 0.880f, 0.400f);   // FFE066 FF
        colorRatingTopYellow  = new Color(1.000f, 0.620f, 0.000f);   // FF9E00 FF
        colorRatingWhite      = new Color(1.000f, 1.000f, 1.000f);   // FFFFFF FF
        colorRatingBtmWhite   = new Color(1.000f, 1.000f, 1.000f);   // FFFFFF FF
        colorRatingTopWhite   = new Color(0.720f, 0.720f, 0.720f);   // B8B8B8 FF
        colorRatingGreen      = new Color32( 78, 232, 25,     255 ); // 4EE819 FF
        colorRatingBtmGreen   = new Color(0.260f, 0.710f, 0.140f);   // 42B524 FF
        colorRatingTopGreen   = new Color(0.760f, 1.000f, 0.330f);   // C2FF54 FF
        colorRatingBlue       = new Color32( 16, 218, 255,    255 ); // 10DAFF FF
        colorRatingBtmBlue    = new Color(0.540f, 1.000f, 0.980f);   // 8AFFFA FF
        colorRatingTopBlue    = new Color(0.050f, 0.570f, 0.890f);   // 0D91E3 FF

        colorMatchPhaseDisabled = new Color32( 110, 110, 110, 255 );
        colorMatchPhaseActive = new Color32( 255, 255, 255, 255 );
        colorMatchDescTopNormal    = new Color32( 0, 255, 0, 255 );
        // Color.white is opaque 1,1,1, the same value Color32(255, 255, 255, 255) gives on the
        // line above.
        colorMatchDescBtmNormal    = Color.white;
        colorMatchDescTopPostponed = new Color32( 255, 160, 135, 255 );
        colorMatchDescTopPreparing = new Color32( 0, 255, 255, 255 );
        colorMatchDescBtmPreparing = new Color32( 255, 164, 0, 255 );
        colorPagingCurrent      = new Color32( 255, 227, 0, 255 );
        colorPagingDefault      = new Color32( 58, 58, 58, 255 );
        colorLabelSelf          = new Color32( 255, 248, 11, 255 );
        colorLabelDefault       = new Color32( 188, 247, 255, 255 );
        colorParticipate        = new Color32( 21, 107, 0, 255 );
        colorOut                = new Color32( 158, 0, 0, 255 );
        colorClubSelf           = new Color32( 243, 253, 61, 255 ); // F3FD3D FF
        colorDelayed            = new Color(0.95f, 0.42f, 0.31f);
        colorPrepare            = new Color32( 0, 255, 255, 255 );
        colorLive               = new Color(0.77f, 0.88f, 0.61f);
        colorEnded              = new Color(0.44f, 0.44f, 0.44f);
        // Each competition gets three shades in a fixed order. getCompetitionColor returns this
        // exact array, so its length and order are what callers index into.
        colorCHAMPIONS          = new Color[] {new Color32( 15, 114, 146, 255 ),
                                              new Color32( 0, 56, 129, 255 ),
                                              new Color32( 0, 99, 131, 255 )};
        colorWINNERS            = new Color[] {new Color32( 189, 125, 0, 255 ),
                                              new Color32( 177, 89, 9, 255 ),
                                              new Color32( 156, 102, 49, 255 )};
        colorCOMMUNITY          = new Color[] {new Color32( 20, 107, 51, 255 ),
                                              new Color32( 15, 85, 46, 255 ),
                                              new Color32( 26, 88, 42, 255 )};
        colorCHARITY            = new Color[] {new Color32( 125, 22, 49, 255 ),
                                              new Color32( 89, 14, 35, 255 ),
                                              new Color32( 112, 22, 48, 255 )};
        // The explicit size [2] must match the number of initializer entries, or the code won't
        // compile.
        colorPromoted           = new Color[2] { new Color32( 33, 54, 105,  255 ),
                                                 new Color32( 99, 70, 168, 255 ) };
        colorRelegated          = new Color[2] { new Color32( 66, 66, 66,  255 ),
                                                 new Color32( 100, 100, 100, 255 ) };
        // Gives it the same value its field initializer already set; the same holds for the two
        // cup colours assigned a few lines below.
        colorCompCupTrueWin     = new Color(0.0f, 0.57f, 0.47f);
        compBGRegular           = new Color(0.84f, 0.84f, 0.84f);
        compFGRegular           = new Color(1.0f, 1.0f, 1.0f);
        compBGEmpty            = new Color(0.24f, 0.24f, 0.24f);
        compFGEmpty            = new Color(0.33f, 0.33f, 0.33f);
        // Index 0 here pairs with index 0 of colorCommitmentBtm, and so on down both arrays; both
        // must keep five entries for a shared index to stay in range.
        colorCommitmentTop      = new Color[] {new Color(0.54f, 1f, 0.98f),
                                              new Color(0.76f, 1.000f, 0.33f),
                                              new Color(1f, 0.88f, 0.40f),
                                              new Color(1f, 0.64f, 0.30f),
                                              new Color(1f, 0.44f, 0.30f)};
        colorCommitmentBtm      = new Color[] {new Color(0.05f, 0.63f, 1f),
                                              new Color(0.26f, 0.71f, 0.14f),
                                              new Color(1f, 0.61f, 0.00f),
                                              new Color(0.97f, 0.37f, 0.08f),
                                              new Color(0.93f, 0.11f, 0.14f)};
        colorCompCupDefault     = new Color(0.2f, 0.2f, 0.2f);
        colorCompCupWin         = new Color(0.36f, 0.36f, 0.36f);
        colorProgressionFgDefault = new Color(1f, 1f, 1f);                                        // FFFFFFFF
        colorProgressionFooterDefault = new Color32(13, 98, 97, 255);                              // 0D6261FF
        colorProgressionFgEliminated = new Color32(105, 105, 105, 255);                            // 696969FF
        colorProgressionFooterEliminated = new Color32(126, 126, 126, 255);                        // 7E7E7EFF

        colorNextMatch = new Color32( 115, 210, 9, 255 ); // 73D209FF
        colorPostponed = new Color32( 255, 0, 0, 255 ); // FF0000FF

        colorTrainStat = new Color32( 255, 255, 255, 255 );
        colorTrainTime = new Color32( 112, 77, 0, 255 );

        colorWinGrad1 = new Color32( 66, 181, 35, 255 );
        colorWinGrad2 = new Color32( 191, 253, 84, 255 );
        colorLoseGrad1 = new Color32( 236, 29, 36, 255 );
        colorLoseGrad2 = new Color32( 253, 113, 76, 255 );
        
        colorBGOpp    = new Color32( 188, 191, 107, 255 );
        colorBGNormal = new Color32( 154, 150, 139, 255 );
        
        colorElectionFGDisable = new Color32( 105, 105, 105, 255 ); // 696969FF
        colorElectionEnabled = new Color32( 13, 98, 97, 255 );      // 0D6261FF
        colorElectionDisabled = new Color32( 126, 126, 126, 255 );  // 7E7E7EFF
        
        colorEquipmentElement = new Color32( 38, 38, 38, 255 );     // 262626FF
        
        colorHomeMatchNormal1 = new Color32( 254, 241, 170, 255 );
        colorHomeMatchNormal2 = new Color32( 210, 154, 57, 255 );
        colorHomeMatchError1 = new Color32( 255, 42, 0, 255 );
        colorHomeMatchError2 = new Color32( 255, 0, 0, 255 );
        
        colorPinNormal = new Color32( 0, 0, 0, 255 );
        colorPinMax = new Color32( 255, 53, 0, 255 );
        
        colorRegistrationActive = new Color32( 50, 155, 155, 255 );
        colorRegistrationInactive = new Color(0.094f, 0.094f, 0.094f, 1f);
        colorRegistrationProgress = new Color32( 81, 81, 81, 255 );
        colorRegistrationFinish = new Color32( 50, 155, 155, 255 );
        
        colorStatBoosted    = "[39b54a]";
        colorStatReduced    = "[f26c4f]";
        colorStatCap        = "[4186a0]";
        colorStatOther      = "[00a651]";
        colorStatUpgrade    = "[ffc731]";
        colorLogPlus        = "[acd373]";
        colorLogMinus       = "[f6603f]";
        colorResultPlus     = "[252525]";
        colorResultMinus    = "[9e0b0f]";
        colorCondValue      = "[db4321]";
        colorClubWin        = "[39b54a]";
        colorClubDraw       = "[fff568]";
        colorClubLose       = "[f26c4f]";
        colorManagerVacant  = "[00e60b]";
        colorManagerName    = "[00c0ff]";
        colorPatienceLv1    = "[ce1000]";
        colorPatienceLv2    = "[c36200]";
        colorPatienceLv3    = "[007236]";
        colorDurrFull       = "[00a651]";
        colorDurrValue      = "[ff4545]";
        colorDurrMax        = "[00a651]";
        colorEqpPlus        = "[00a651]";
        colorEqpMinus       = "[ff0000]";
        colorEqpCount       = "[252525]";
        colorMainFuseNone   = "[ff0000]";
        colorMainFuseSelected = "[ffffff]";
        colorQuestProgress  = "[59ce03]";
        colorQuestCompletion= "[55ff55]";
        colorCapacityMax    = "[ed1c24]";
        colorCapacityNormal = "[000000]";
        colorTimeDefault    = "[ffffff]";
        colorTimeCooldown   = "[ee0000]";
        colorTimeActive     = "[81ff24]";

        colorPageActive = new Color32( 254, 226, 0, 255 );    // FEE200FF
        colorPageInactive = new Color32( 82, 82, 82, 255 );    // 525252FF

        colorSpiritDiffPlus = new Color32( 62, 255, 0, 255 ); // 3EFF00FF
        colorSpiritDiffMinus = new Color32( 255, 123, 38, 255 ); // FF7B26FF

        colorPressConfArrowHome = new Color32( 255, 60, 60, 255 );	//FF3C3CFF
        colorPressConfArrowAway = new Color32( 0, 169, 225, 255 );	//00A9E1FF

        colorSkillBGSelf = new Color32( 255, 8, 8, 255 );		// FF0808FF
        colorSkillBaseSelf = new Color32( 255, 214, 41, 255 );	// FFD629FF
        colorSkillBGVs = new Color32( 2, 97, 167, 255 );		// 0261A7FF
        colorSkillBaseVs = new Color32( 184, 205, 255, 255 );	// B8CDFFFF

        colorSTIncrease = new Color32( 167, 255, 0, 255 );	// A7FF00FF
        colorSTDecrease = new Color32( 255, 69, 0, 255 );	// FF4500FF

        colorATypeAggresive = new Color32( 255, 19, 19, 255 );	//FF1313FF
        colorATypeTrick = new Color32( 0, 176, 38, 255 );		//00B026FF
        colorATypeDefensive = new Color32( 0, 102, 242, 255 );	//0066F2FF

        colorDamageNormal = new Color32( 255, 255, 255, 255 );	// FFFFFFFF
        colorDamageIncreased = new Color32( 0, 255, 5, 255 );	// 00FF05FF
        colorDamageDecreased = new Color32( 255, 165, 165, 255 );// FFA5A5FF

        colorMatchGeneral = new Color(0.35f, 0.35f, 0.35f);
        colorMatchGeneralNumber = new Color(1f, 1f, 1f);
        colorMatchEnable = new Color(1f, 1f, 1f);
        colorMatchDisable = new Color(0.59f, 0.59f, 0.59f);
        colorMatchRatingRed = new Color(1f, 0.3f, 0.3f);
        colorMatchRatingYellow = new Color(1f, 0.8f, 0.0f);
        colorMatchRatingWhite = new Color(1f, 1f, 1f);
        colorMatchRatingGreen = new Color(0.31f, 0.91f, 0.1f);
        colorMatchRatingBlue = new Color(0.06f, 0.86f, 1f);
        colorMatchRatingTitleRed = new Color32( 255, 34, 34, 255); // FF2222
        colorMatchRatingTitleYellow = new Color32( 239, 104, 5, 255);//EF6805
        colorMatchRatingTitleWhite = new Color32( 108, 108, 108, 255);//6C6C6C
        colorMatchRatingTitleGreen = new Color32( 2, 134, 14, 255 );//02860E
        colorMatchRatingTitleBlue = new Color32( 0, 144, 219, 255 );//0090DB
        colorMatchConditionRed = new Color(1f, 0.0f, 0.0f);
        colorMatchConditionOrange = new Color(1f, 0.6f, 0.0f);
        colorMatchConditionYellow = new Color(1f, 1f, 0.0f);
        colorMatchConditionGreen = new Color(0f, 1f, 0.0f);
        // These use the same numbers as colorRatingBtmRed and its neighbours but are separate
        // fields, so editing one set leaves the other unchanged. getColorRatingGradTop and
        // getColorRatingGradBtm read only the non-match set.
        colorMatchRatingBtmRed      = new Color(1.000f, 0.610f, 0.520f); // FF9C85 FF
        colorMatchRatingTopRed     = new Color(0.960f, 0.220f, 0.070f);   // F53812 FF
        colorMatchRatingBtmYellow  = new Color(1.000f, 0.880f, 0.400f);   // FFE066 FF
        colorMatchRatingTopYellow  = new Color(1.000f, 0.620f, 0.000f);   // FF9E00 FF
        colorMatchRatingBtmWhite   = new Color(1.000f, 1.000f, 1.000f);   // FFFFFF FF
        colorMatchRatingTopWhite   = new Color(0.720f, 0.720f, 0.720f);   // B8B8B8 FF
        colorMatchRatingBtmGreen   = new Color(0.260f, 0.710f, 0.140f);   // 42B524 FF
        colorMatchRatingTopGreen   = new Color(0.760f, 1.000f, 0.330f);   // C2FF54 FF
        colorMatchRatingBtmBlue    = new Color(0.540f, 1.000f, 0.980f);   // 8AFFFA FF
        colorMatchRatingTopBlue    = new Color(0.050f, 0.570f, 0.890f);   // 0D91E3 FF
        colorMatchStatSigYou = new Color(0f, 0.54f, 0.57f);
        colorMatchStatSigMom = new Color(0f, 0.39f, 0.55f);
        colorMatchStatHlgYou = new Color(0f, 0.2f, 0.26f);
        colorMatchStatHlgMom = new Color(0f, 0.16f, 0.31f);
        colorMatchStatLblYou = new Color(0f, 0.31f, 0.32f);
        colorMatchStatLblMom = new Color(0f, 0.25f, 0.45f);

        colorSuggestComplete = new Color32( 43, 152, 0, 255 );
        colorSuggestWaiting = new Color32( 255, 0, 0, 255 );

        colorNumberSave = new Color32( 43, 152, 0, 255 );
        colorNumberError = new Color32( 255, 0, 0, 255 );

        colorCardLevelup = new Color32( 70, 251, 16, 255 );

        colorCardPreview = "[46FB10]";//46FB10FF
        colorContact = "[252525]"; // 252525
        colorEmail = "[003fbf]"; // 003fbf
        colorScenarioCyan = "[5cdbff]";//5CDBFFFF
        colorScenarioYellow = "[fffc00]";//FFFC00FF
        colorScenarioRed = "[ff3c00]";//FF3C00FF
        colorScenarioGray = "[808080]";//808080FF
        colorScenarioGreen = "[17ef00]";//17EF00FF
    }

    /// <summary>
    /// Lazy accessor: it builds the palette on the first call and returns that same object
    /// afterwards. Any field changed through it is seen by every later caller.
    /// </summary>
    public static UtilColor GetInstance()
    {
        if (Instance == null)
        {
            Instance = new UtilColor();
        }
        return Instance;

    }

    /// <summary>
    /// Drops the shared reference, so the next GetInstance builds a fresh palette with the
    /// constructor's values. Objects already fetched keep working but are no longer the shared one.
    /// </summary>
    public static void Destroy()
    {
        Instance = null;
    }

	/// <summary>
	/// Maps a numeric status from 0 to 3 to a flat colour. Case 0 and every unknown value both give
	/// white, so a status of 7 looks the same as status 0.
	/// </summary>
	public static Color GetTodoColor(int statusColor)
	{
		switch(statusColor)
		{
		case 0:
			return new Color(1.0f, 1.0f, 1.0f); //FFFFFF
		case 1:
			return new Color(0.53f, 1.0f, 0.0f); //87FF00
		case 2:
			return new Color(0.55f, 0.55f, 0.55f); //8c8c8c
		case 3:
			return new Color(0.0f, 0.96f, 0.96f); //00F6F6
		default:
			return Color.white;
		}
	}

    /// <summary>
    /// Chooses by sprite type first, then by state. Only "highlightBase" and "highlightTitle" have
    /// colours. Any other sprite type, including null, and any state besides Ongoing, Success and
    /// Failed reach the white fallback.
    /// </summary>
    public static Color GetTodoColor(TodoStatus.State state, string spriteType)
    {
        switch (spriteType)
        {
            case "highlightBase":
                switch (state)
                {
                    case TodoStatus.State.Ongoing:  //04527AFF
                        return new Color32(4, 82, 122, 255);
                    case TodoStatus.State.Success:  //004F0EFF
                        return new Color32(0, 79, 14, 255);
                    case TodoStatus.State.Failed:   //7C0000FF
                        return new Color32(124, 0, 0, 255);
                }
                // When the state has no case, break leaves the outer switch and reaches the white
                // return below. C# won't compile a fall-through into the next sprite case without
                // it.
                break;
            case "highlightTitle":
                switch (state)
                {
                    case TodoStatus.State.Ongoing:  //1F5C8EFF
                        return new Color32(31, 92, 142, 255);
                    case TodoStatus.State.Success:  //296B14FF
                        return new Color32(41, 107, 20, 255);
                    case TodoStatus.State.Failed:   //9C0E0EFF
                        return new Color32(156, 14, 14, 255);
                }
                break;
                
        }
        return Color.white;
    }

    /// <summary>
    /// Turns rows of integer components into opaque colours. The first three entries of each row
    /// are red, green and blue; extra entries are ignored and alpha is always 255. An empty outer
    /// array gives an empty result, while a null row or a row shorter than three throws.
    /// </summary>
    public static Color[] GetCompetitionColor(int[][] value)
    {
        var result = new Color[value.Length];

        for (int i = 0; i < value.Length; ++i)
        {
            // In the default unchecked context, each byte cast keeps only the low eight bits
            // rather than clamping, so 300 becomes 44 and -1 becomes 255.
            result[i] = new Color32((byte)value[i][0], (byte)value[i][1], (byte)value[i][2], 255);
        }

        return result;
    }

    /// <summary>
    /// Returns the stored array itself, not a copy. Names must match exactly, including case. Any
    /// other name, including null, gives null, so callers must check before indexing.
    /// </summary>
    public Color[] getCompetitionColor(string compname)
    {
        switch ( compname )
        {
            case "CHAMPIONS":
                return colorCHAMPIONS;
            case "WINNERS":
                return colorWINNERS;
            case "COMMUNITY":
                return colorCOMMUNITY;
            case "CHARITY":
                return colorCHARITY;
        }
        return null;
    }

    /// <summary>
    /// Bands are tested from the lowest upward, each with a strict less-than, so a value on a
    /// boundary goes to the higher band: 24 gives very low, 25 low, 79 normal and 80 high. There
    /// are no other limits, so negatives land in very low and anything above 100 in high.
    /// </summary>
    public Color getColorCondition( int condition )
    {
        if ( condition < 25 )
        {
            return colorCondVeryLow;
        }
        else if ( condition < 50 )
        {
            return colorCondLow;
        }
        else if ( condition < 80 )
        {
            return colorCondNormal;
        }
        else
        {
            return colorCondHigh;
        }
    }

    /// <summary>
    /// Uses the same band ladder as the two gradient methods below: below 4 red, below 6 yellow,
    /// below 8 white, below 10 green, otherwise blue. So 7.99 gives white and 8.0 gives green,
    /// while NaN fails every comparison and ends in blue. Changing a threshold here but not there
    /// would split the flat and gradient colours for one rating.
    /// </summary>
    public Color getColorRating( double rating )
    {
        if ( rating < 4d )
        {
            return colorRatingRed;
        }
        else if ( rating < 6d )
        {
            return colorRatingYellow;
        }
        else if ( rating < 8d )
        {
            return colorRatingWhite;
        }
        else if ( rating < 10d )
        {
            return colorRatingGreen;
        }
        else
        {
            return colorRatingBlue;
        }
    }

    /// <summary>
    /// Returns the top gradient colour for the band getColorRating would pick; for example, 5.5
    /// falls in the below-6 band and returns colorRatingTopYellow.
    /// </summary>
    public Color getColorRatingGradTop( double rating )
    {
        if ( rating < 4d )
        {
            return colorRatingTopRed;
        }
        else if ( rating < 6d )
        {
            return colorRatingTopYellow;
        }
        else if ( rating < 8d )
        {
            return colorRatingTopWhite;
        }
        else if ( rating < 10d )
        {
            return colorRatingTopGreen;
        }
        else
        {
            return colorRatingTopBlue;
        }
    }

    /// <summary>
    /// Returns the bottom gradient colour for the same bands; for example, 10.0 fails every test
    /// and returns colorRatingBtmBlue.
    /// </summary>
    public Color getColorRatingGradBtm( double rating )
    {
        if ( rating < 4d )
        {
            return colorRatingBtmRed;
        }
        else if ( rating < 6d )
        {
            return colorRatingBtmYellow;
        }
        else if ( rating < 8d )
        {
            return colorRatingBtmWhite;
        }
        else if ( rating < 10d )
        {
            return colorRatingBtmGreen;
        }
        else
        {
            return colorRatingBtmBlue;
        }
    }

    /// <summary>
    /// Two fixed opaque colours chosen by isGold. Only red and green differ; blue stays 86 in both
    /// branches.
    /// </summary>
    public static Color GetEquipmentPriceColor(bool isGold)
    {
        Color32 result = new Color32((byte)(isGold ? (255) : (148)),
                                     (byte)(isGold ? (227) : (255)),
                                     (byte)(isGold ? ( 86) : ( 86)),
                                     (byte)255);

        return result;
    }

    /// <summary>
    /// Grades 1 to 3 each have a fixed colour, and isShadow only lowers alpha to 145 of 255, about
    /// 0.57 after conversion. Any other grade, such as 0 or 4, returns opaque white whatever
    /// isShadow is.
    /// </summary>
    public static Color GetEquipmentGradeColor(int grade, bool isShadow)
    {
        byte alpha = (byte)( isShadow? 145:255 );

        switch(grade){
            case 1:
                return new Color32(225, 225, 225, alpha);
            case 2:
                return new Color32(88, 217, 254, alpha);
            case 3:
                return new Color32(255, 227, 86, alpha);
            default:
                return Color.white;
        }
    }

    /// <summary>
    /// Picks a colour from the first four characters of compID. Null or empty gives black. A
    /// non-empty ID must have at least four characters, because Substring(0, 4) throws
    /// ArgumentOutOfRangeException on a shorter string. Matching is exact and case-sensitive, so
    /// "cal0" or any other prefix also gives black.
    /// </summary>
    public static Color GetAmateurColor(string compID)
    {
        if (!string.IsNullOrEmpty(compID))
        {
            // Only this prefix is used, so characters after the fourth don't affect the colour;
            // "CAL1" followed by anything gives the same colour.
            string type = compID.Substring(0, 4);
            switch(type)
            {
                case "CAL0":
                    return new Color32((byte)0, (byte)100, (byte)99, (byte)255);
                case "CAL1":
                    return new Color32((byte)52, (byte)100, (byte)0, (byte)255);
                    case "CAL2":
                    return new Color32((byte)100, (byte)87, (byte)0, (byte)255);
            }
        }
        // This fallback is black, unlike the white fallbacks elsewhere in this class, so an
        // unmatched or missing ID gives a dark colour.
        return Color.black;
    }

    /// <summary>
    /// Cycles through five colours by fameLevel modulo 5. Levels 1, 6 and 11 share one colour,
    /// while 0, 5 and 10 all take the case 0 colour.
    /// </summary>
    public static Color GetFameIconColor(int fameLevel)
    {
        // The C# remainder keeps the sign of the dividend, so a negative level such as -3 gives
        // -3, matches no case and falls to the default.
        int colorLevel = fameLevel % 5;
        switch(colorLevel){
            case 1:
                return new Color32(255, 255, 255, 255);
            case 2:
                return new Color32(84, 227, 255, 255);
            case 3:
                return new Color32(203, 133, 255, 255);
            case 4:
                return new Color32(255, 75, 75, 255);
            case 0:
                return new Color32(255, 177, 9, 255);
            // Reached only for negative levels, since every non-negative remainder is 0 to 4 and
            // has its own case.
            default:
                return Color.white;
        }
    }
}

/*
 * Resource paths for UI prefabs, all under the "00 Prefab" folder and grouped by subfolder: club,
 * challenge and premium blocks, content blocks, help and quest folders, tooltips, item blocks,
 * shirt labels, popups, currency animations, a reward particle, shared pieces and 3D shirt models.
 * Each constant is only a path string; nothing here loads an asset.
 */
using System.Collections.Generic;

public class ConstPrefab
{
    /// <summary>
    /// Club screen blocks; CLUB_MANAGERMINI differs from CLUB_MANAGER only by the " Mini" suffix.
    /// </summary>
    public const string  CLUB_LINEUP        = "00 Prefab/Club - Block Stats Lineup";
    public const string  CLUB_PLAYSTYLE     = "00 Prefab/Club - Block Playing Style";
    public const string  CLUB_PLAYERSTATS   = "00 Prefab/Club - Block Player Stats";
    public const string  CLUB_MANAGER       = "00 Prefab/Club - Block Vote Manager";
    public const string  CLUB_MANAGERMINI   = "00 Prefab/Club - Block Vote Manager Mini";
    public const string  CLUB_PLAYERNUMBER  = "00 Prefab/Club - Block Player Number";
    public const string  CLUB_FIXTURE       = "00 Prefab/Club - Block Fixtures";
    public const string  CLUB_TROPHY        = "00 Prefab/Club - Block Trophy";

    /// <summary>
    /// Challenge blocks sit directly in "00 Prefab" with a "Challenge - " prefix rather than in a
    /// subfolder; the challenge result and progress popups are listed under Popups further down.
    /// </summary>
    public const string  CHALLENGE_OPPONENT = "00 Prefab/Challenge - Block Challenge";
    public const string  CHALLENGE_LOG      = "00 Prefab/Challenge - Block Log";
    public const string  CHALLENGE_TYPE     = "00 Prefab/Challenge - Block Type";

    /// <summary>
    /// Three premium blocks share one base name: the plain one, then " - Large" and " - Small".
    /// </summary>
    public const string  PREMIUM_ITEM       = "00 Prefab/Block Premiums";
    public const string  PREMIUM_LARGE      = "00 Prefab/Block Premiums - Large";
    public const string  PREMIUM_SMALL      = "00 Prefab/Block Premiums - Small";

    /// <summary>
    /// Content blocks live in the "Block Content" subfolder; GOODS_LARGE and GIFT differ only by
    /// the Goods/Gift word.
    /// </summary>
    public const string  CHAT_BLOCK         = "00 Prefab/Block Content/Block Chat Output";
    public const string  TODO_CONTENT       = "00 Prefab/Block Content/Block Todo List";
    public const string  HELP_BUTTON        = "00 Prefab/Block Content/Block Button Help";
    public const string  GOODS_LARGE        = "00 Prefab/Block Content/Block Content Goods Box";
    public const string  GIFT               = "00 Prefab/Block Content/Block Content Gift Box";
    public const string  CONTRACT_OFFER     = "00 Prefab/Block Content/Block Contract Offer";

    /// <summary>
    /// HELP_FOLDER and QUEST_CITY end with a slash and name folders, not prefabs, so a prefab name
    /// has to be appended; for example HELP_FOLDER + "Help Content - Navigation" gives the same
    /// string as HELP_NAVIGATION.
    /// </summary>
    public const string  HELP_FOLDER        = "00 Prefab/Help Contents/";
    public const string  HELP_NAVIGATION    = "00 Prefab/Help Contents/Help Content - Navigation";
    public const string  QUEST_CITY         = "00 Prefab/Quest Contents/";

    /// <summary>
    /// The consumables tooltip is named GOODS_, matching the goods naming this file uses for
    /// consumables.
    /// </summary>
    public const string  CARD_TOOLTIP       = "00 Prefab/Tooltip/Tooltip Card";
    public const string  EQUIP_TOOLTIP      = "00 Prefab/Tooltip/Tooltip Equipment";
    public const string  GOODS_TOOLTIP      = "00 Prefab/Tooltip/Tooltip Consumables";

    /// <summary>
    /// Cards and equipment have Medium and Large item blocks; consumables have one block with no
    /// size word.
    /// </summary>
    public const string  BLOCK_EQUIP        = "00 Prefab/Item/Block Item Equip Medium";
    public const string  BLOCK_CARD         = "00 Prefab/Item/Block Item Card Medium";
    public const string  BLOCK_CARD_LARGE   = "00 Prefab/Item/Block Item Card Large";
    public const string  BLOCK_GOODS        = "00 Prefab/Item/Block Item Consumables";
    public const string  BLOCK_EQUIP_LARGE  = "00 Prefab/Item/Block Item Equip Large";

    /// <summary>
    /// Shirt labels as textures; MODEL_SHIRTNAME and MODEL_SHIRTNUMBER are the 3D model versions.
    /// </summary>
    public const string  TEXTURE_NAME       = "00 Prefab/Texture Label/Texture Shirt Name";
    public const string  TEXTURE_NUMBER     = "00 Prefab/Texture Label/Texture Shirt Number";

    /// <summary>
    /// Capitals are kept as written: most popups use "Popup", but FAME_LEVEL_UP, LOADING,
    /// SYSTEM_NOTICE, LOAD_EXISTING_BIND_ACCOUNT and INPUT_TRANSFER_CODE use "PopUp", and LOADING
    /// starts with "General - "; each string has to spell its prefab path exactly.
    /// </summary>
    public const string  CHALLENGE_RESULT   = "00 Prefab/Popups/Popup Challenge Result";
    public const string  CHALLENGE_PROGRESS = "00 Prefab/Popups/Popup Challenge Progression";
    public const string  CLUB_MINI          = "00 Prefab/Popups/Popup Club Mini - Content";
    public const string  CONFIRMATION       = "00 Prefab/Popups/Popup Confirmation";
    public const string  COST_NOT_ENOUGH    = "00 Prefab/Popups/Popup Cost Not Enough";
    public const string  CONFIRM_QUIT       = "00 Prefab/Popups/Popup Confirmation Quit";
    public const string  REGENERATION       = "00 Prefab/Popups/Popup Confirmation Regeneration";
    public const string  CONTRACT_INVITE    = "00 Prefab/Popups/Popup Contract Invite";
    public const string  NEWSPAPER          = "00 Prefab/Popups/Popup Contract - Newspaper";
    public const string  HOME_DAILY_LOGIN   = "00 Prefab/Popups/Popup Daily Login";
    public const string  HOME_DAILY_SALARY  = "00 Prefab/Popups/Popup Daily Salary";
    public const string  FEATURE_UNLOCK     = "00 Prefab/Popups/Popup Feature Unlock";
    public const string  HELP               = "00 Prefab/Popups/Popup General - Help";
    public const string  TODO               = "00 Prefab/Popups/Popup General - Todo List";
    /// <summary>
    /// LEVEL_UP and PROFILE point at " - Root" prefabs; PROFILE_HISTORY is a separate block in the
    /// same folder.
    /// </summary>
    public const string  LEVEL_UP           = "00 Prefab/Popups/Popup Level up - Root";
    public const string  FAME_LEVEL_UP      = "00 Prefab/Popups/PopUp Fame Unlocked";
    public const string  LOADING            = "00 Prefab/Popups/General - PopUp Loading";
    public const string  MAIL               = "00 Prefab/Popups/Popup Mail";
    public const string  SYSTEM_NOTICE      = "00 Prefab/Popups/PopUp Notification";
    public const string  OPTION             = "00 Prefab/Popups/Popup Options";
    public const string  OPTION_ACCOUNTBIND = "00 Prefab/Popups/Popup Options Account Bind Info";
    public const string  PRIVACY_POLICY     = "00 Prefab/Popups/Popup Privacy Policy";
    public const string  PROFILE_HISTORY    = "00 Prefab/Popups/Popup Profile - Block History";
    public const string  PROFILE            = "00 Prefab/Popups/Popup Profile - Root";
    public const string  HOME_RECOVERY      = "00 Prefab/Popups/Popup Recovery";
    public const string  ROUTINE_RESULT     = "00 Prefab/Popups/Popup Routine Quest";
    public const string  SHOP_RESTOCK       = "00 Prefab/Popups/Popup Shop Restocked";
    public const string  SIDEJOB_RESULT     = "00 Prefab/Popups/Popup Side Job";
    public const string  SPIRIT_INFO        = "00 Prefab/Popups/Popup Spirit Info";
    public const string  HOME_TUTORIAL      = "00 Prefab/Popups/Popup Tutorial";
    /// <summary>
    /// MATCH_STATISTIC lives in the Popups folder although its name has no Popup prefix.
    /// </summary>
    public const string  MATCH_STATISTIC    = "00 Prefab/Popups/Match - Statistic";
    public const string  CONTRACT_RESULT    = "00 Prefab/Popups/Popup Contract Summary";
    /// <summary>
    /// These three paths cover loading a bound account and generating or entering a transfer code.
    /// </summary>
    public const string  LOAD_EXISTING_BIND_ACCOUNT = "00 Prefab/Popups/PopUp Load Existing Bind Account";
    public const string  GENERATE_TRANSFER_CODE = "00 Prefab/Popups/Popup Generate Transfer Code";
    public const string  INPUT_TRANSFER_CODE = "00 Prefab/Popups/PopUp Input Transfer Code";

    /// <summary>
    /// Currency animations: minus, plus, and a separate plus for training.
    /// </summary>
    public const string  CURRENCY_MINUS     = "00 Prefab/General/General - Currency Animation Minus";
    public const string  CURRENCY_PLUS      = "00 Prefab/General/General - Currency Animation Plus";
    public const string  CURRENCY_PLUS_TRAINING = "00 Prefab/General/General - Currency Animation Training";

    /// <summary>
    /// The only Vfx_Particles path; its name uses underscores and lower case, unlike the others.
    /// </summary>
    public const string  VFX_PARTICLE_REWARD= "00 Prefab/Vfx_Particles/Vfx_popupreward_particle";

    /// <summary>
    /// MANNEQUIN_BASE and MANNEQUIN_MODEL are two separate prefabs in the same Shared folder.
    /// </summary>
    public const string  TRAINING_TIMER     = "00 Prefab/Shared/Training Timer";
    public const string  MANNEQUIN_BASE     = "00 Prefab/Shared/Mannequin - Base";
    public const string  MANNEQUIN_MODEL    = "00 Prefab/Shared/Mannequin - Model";
    public const string  CLUB_JERSEY        = "00 Prefab/Shared/Club - Jersey";

    public const string  MODEL_SHIRTNAME    = "00 Prefab/3D Model/Shirt Name";
    public const string  MODEL_SHIRTNUMBER  = "00 Prefab/3D Model/Shirt Number";
}

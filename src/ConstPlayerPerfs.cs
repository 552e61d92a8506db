/*
 * Key names under which the game stores per-device values: the init flag, guid and user id, user
 * content, tutorial, quest, sound, mail, pending purchase, match, feature, binding and other data,
 * social login tokens, analytics data and app limit info.
 */
using UnityEngine;

public class ConstPlayerPerfs
{
    public const string IS_INIT             = "is_init";
    public const string GUID                = "guid";
    public const string USER_ID             = "user_id";
    public const string USER_CONTENTPREFS   = "user_contentprefs";
    public const string USER_TUTORIAL       = "user_tutorial";
    public const string USER_QUEST          = "user_quest";
    public const string USER_SOUND          = "user_sound";
    public const string USER_MAIL           = "user_maildata";
    public const string USER_PENDING_IAP    = "user_pending_iap";
    public const string USER_MATCH          = "user_match";
    public const string USER_FEATURE        = "user_feature";
    public const string USER_OTHER          = "user_other";
    public const string USER_DEVICE_BIND    = "user_device_bind";

    /// <summary>
    /// Twitter keys use a dotted "twitter." prefix, and the Facebook key a "facebook." prefix,
    /// unlike the user_ keys; changing any key string means values stored under the old string are
    /// no longer found under the new one.
    /// </summary>
    public const string TWITTER_OAUTH_TOKEN = "twitter.oauth_token";
    public const string TWITTER_OAUTH_SECRET= "twitter.oauth_token_secret";
    public const string TWITTER_USER_ID     = "twitter.user_id";
    public const string TWITTER_NAME        = "twitter.screen_name";

    public const string FACEBOOK_USER_ID    = "facebook.user_id";

    public const string ANALYTICS_DATA      = "analytics_data";

    public const string APPS_LIMIT_INFO     = "apps_limit_info";
}

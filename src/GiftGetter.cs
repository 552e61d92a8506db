/*
 * Tracks when the gift list was last synced; the gifts themselves are stored through UserSelf.
 * getGiftData returns false when a request is in flight, and the callback then runs later from
 * onGetGiftData. It returns true otherwise.
 */
using Newtonsoft.Json.Linq;

public class GiftGetter
{
    /// <summary>
    /// Seconds before the gift data counts as stale. For example, a sync at 1000 becomes stale
    /// after 4600.
    /// </summary>
    private const int NOTIF_DELAY = 3600;
    private static GiftGetter Instance;
    private EventDelegate.Callback onGetterCallback;

    private int lastUpdate;

    public GiftGetter()
    {
        onGetterCallback = null;
        lastUpdate = 0;
    }

    public static GiftGetter GetInstance()
    {
        if (Instance == null)
        {
            Instance = new GiftGetter();
        }
        return Instance;
    }
    public static void Destroy()
    {
        Instance = null;
    }

    public bool isNotifUpdateTime(int currTime)
    {
        return lastUpdate + NOTIF_DELAY < currTime;
    }

    public bool getGiftData(EventDelegate.Callback callback, bool force)
    {
        int currTime = UtilTime.GetCurrentTimestamp();
        bool updateValid = !force && !isNotifUpdateTime(currTime);
        if (updateValid)
        {
            //Data is still fresh, use current data instead
            if (callback != null) callback();
        }
        else if (ActionRequest.GetInstance().isRequestDataReady())
        {
            onGetterCallback = callback;
            ProfileRequestHandler.GetUserGifts(onGetGiftData);
            return false;
        }
        // Also returned when the data is stale but no request could be sent. In that case the
        // callback is not called.
        return true;
    }

    private void onGetGiftData(string type, JObject content)
    {
        syncUserGift(content["gifts"]);
        if (onGetterCallback != null)
        {
            onGetterCallback();
            onGetterCallback = null;
        }
    }

    public void syncUserGift(JToken giftData)
    {
        // The timestamp is set here, so a sync through HomeHubGetter also resets the staleness
        // clock.
        lastUpdate = UtilTime.GetCurrentTimestamp();
        UserSelf.GetInstance().syncDataWithJSON("gifts", giftData);
    }
}

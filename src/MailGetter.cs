/*
 * Caches the player's mailbox and adds the read and deleted marks stored in UserPersistence.
 * getUserMail serves the cache for VIEW_DELAY seconds after a sync and otherwise requests a fresh
 * list. Each sync drops mails deleted on the device and restores their read flags, so those marks
 * survive a refetch. Reading or deleting a mail updates both the cache and the stored marks.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class MailGetter
{
    private const int VIEW_DELAY = 300;
    /// <summary>
    /// Longer staleness window used by isNotifUpdateTime. For example, a sync at 1000 becomes stale
    /// for notifications only after 4600.
    /// </summary>
    private const int NOTIF_DELAY = 3600;
    private static MailGetter Instance;
    public delegate void GetterCallback(List<BaseMail> mails);
    private GetterCallback onGetterCallback;

    private List<BaseMail> mMails;

    private int lastUpdate;

    private UserPersistence.UserMail userMail;

    public MailGetter()
    {
        userMail = UserPersistence.GetInstance().mail;
        // Runs once, when the shared instance is first created.
        userMail.cleanPrefsData();

        mMails = null;
        onGetterCallback = null;
        lastUpdate = 0;
    }

    public static MailGetter GetInstance()
    {
        if (Instance == null)
        {
            Instance = new MailGetter();
        }
        return Instance;
    }
    public static void Destroy()
    {
        Instance = null;
    }

    public bool isViewUpdateTime(int currTime)
    {
        return lastUpdate + VIEW_DELAY < currTime;
    }

    public bool isNotifUpdateTime(int currTime)
    {
        return lastUpdate + NOTIF_DELAY < currTime;
    }

    /// <summary>
    /// Returns false when a request was sent and the callback waits for onGetUserMail. Returns true
    /// when the callback already ran or no request was made.
    /// </summary>
    public bool getUserMail(GetterCallback callback, bool frontLoading)
    {
        int currTime = UtilTime.GetCurrentTimestamp();
        bool updateValid = true;
        if (mMails == null)
        {
            updateValid = false;
        }
        else if (isViewUpdateTime(currTime))
        {
            updateValid = false;
        }

        if (updateValid)
        {
            //No new email, use current data instead
            if (callback != null) callback(mMails);
        }
        else if (ActionRequest.GetInstance().isRequestDataReady())
        {
            onGetterCallback = callback;
            MailRequestHandler.GetUserMails(onGetUserMail, frontLoading);
            return false;
        }
        else if (callback != null)
        {
            // The caller gets null when the cache is missing or stale and no request can be sent.
            callback(null);
        }
        return true;
    }

    public void cancelGetMail()
    {
        // Finds the request by its handler, onGetUserMail. onGetterCallback stays stored.
        ActionRequest.GetInstance().cancelSideLoading(onGetUserMail);
    }

    private void onGetUserMail(string type, JObject content)
    {
        syncUserMail(content["usermails"]);
        HomeScreen.CheckFooterNotification();
        if (onGetterCallback != null)
        {
            onGetterCallback(mMails);
            onGetterCallback = null;
        }
    }

    public void syncUserMail(JToken mailList)
    {
        lastUpdate = UtilTime.GetCurrentTimestamp();
        mMails = mailList.ToObject<List<BaseMail>>();

        // Walks backwards so that RemoveAt does not shift entries that are still unchecked. For
        // example, removing index 3 leaves indexes 0 to 2 in place.
        for (int i = mMails.Count - 1; i >= 0; i--)
        {
            string mailId = mMails[i].mailID;
            if (userMail.isMailDeleted(mailId))
            {
                mMails.RemoveAt(i);
            }
            else
            {
                mMails[i].read = userMail.isMailReaded(mailId);
            }
        }
    }

    public void deleteSpecificMail(string mailID)
    {
        // Needs mMails to have been synced first.
        for (int i = 0; i < mMails.Count; i++)
        {
            if (mMails[i].mailID == mailID)
            {
                // Stores the deleted mark with the mail's expiry before removing the mail from the
                // cache.
                userMail.addDeletedMail(mailID, mMails[i].expire);
                mMails.RemoveAt(i);
                break;
            }
        }
    }

    public void readMail(string mailID)
    {
        for (int i = 0; i < mMails.Count; i++)
        {
            if (mMails[i].mailID == mailID)
            {
                // Marks the mail both in persistence and in the cache, so getUnreadMail reflects
                // it at once.
                userMail.addReadedMail(mailID, mMails[i].expire);
                mMails[i].read = true;
                break;
            }
        }
        HomeScreen.CheckFooterNotification();
    }

    public int getUnreadMail()
    {
        int unreadCount = 0;
        if (mMails != null)
        {
            for (int i = 0; i < mMails.Count; i++)
            {
                // Counts 0 before the first sync, because mMails is still null.
                unreadCount += mMails[i].read ? 0 : 1;
            }
        }

        return unreadCount;
    }
}

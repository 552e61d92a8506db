using UnityEngine;

public class HomeFooterContent : MonoBehaviour
{
    public UIButton regenerationButton;

    public GameObject iconNotifMail;
    public GameObject iconNotifTodo;

    private UserSelf user;
    private MailGetter mailGetter;
	
	void Awake ()
    {
        user         = UserSelf.GetInstance();
        mailGetter   = MailGetter.GetInstance();
	}

    public void showPopupMail()
    {
        UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Mail");
    }

    public void showPopupTodo()
    {
        UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup General - Todo List");
    }

    public void checkNotification()
    {
        iconNotifTodo.SetActive(isTodoActive());
        iconNotifMail.SetActive(isMailActive());
    }

    /// <summary>
    /// Returns true on any completed quest. Otherwise, for a user in a club, it walks the fixtures
    /// that fall on the current server day and compares hours only, ignoring minutes.
    /// </summary>
    private bool isTodoActive()
    {
        if (user.isAnyQuestCompleted())
        {
            return true;
        }

        if (!string.IsNullOrEmpty(user.clubDetails.clubID))
        {
            System.DateTime now             = UtilTime.GetServerDateTime();
            var fixtures                    = ClubFixtureGetter.GetInstance().getFixtures();

            foreach (var fixture in fixtures)
            {
                System.DateTime matchDate   = UtilTime.GetServerDateTime(fixture.timestamp);
                bool isSameDay              = now.Date == matchDate.Date;
                
                if (isSameDay && now.Hour >= (matchDate.Hour - 2))
                {
                    if (now.Hour < (matchDate.Hour - 1))
                    {
                        if (!UserSelf.GetInstance().isTeamup())
                        {
                            return true;
                        }
                    }
                    else if (now.Hour >= matchDate.Hour)
                    {
                        if (fixture.live >= 0 && !UserPersistence.GetInstance().matches.isMatchWatched(fixture.hashID))
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    private bool isMailActive()
    {
        return mailGetter.getUnreadMail() > 0;
    }
}

/*
 * Switches a club popup between three panels (info, season, trophy) using a list of toggles, and
 * holds the club those panels show. Awake registers one handler on every toggle. The handler hides
 * all three panels and shows the one at the toggled index. setClub stores the club, exposes it
 * through getClub and refreshes only the info panel.
 */
using UnityEngine;
using System.Collections.Generic;    // daftarkan namespace untuk System.Collection
using System;    // daftarkan namespace untuk System

public class ClubMiniPopup : MonoBehaviour {
    public ClubMiniPopupInfo popupInfo;
    public ClubMiniPopupSeason popupSeason;
    public ClubMiniPopupTrophy popupTrophy;
    public List<UIToggle> toggleList;

    private BaseClubData mClub;

    void Awake() {
        for (int i = 0; i < toggleList.Count; i++) {
            EventDelegate.Set(toggleList[i].onChange, onToggleChange);
        }
    }

    private void onToggleChange () {
        UIToggle changed = UIToggle.current;
        // onChange fires when a toggle turns off as well as on; only the toggle turning on decides
        // which panel is visible.
        if (!changed.value) {
            return;
        }

        int index = toggleList.IndexOf(changed);
        popupInfo.gameObject.SetActive(false);
        popupSeason.gameObject.SetActive(false);
        popupTrophy.gameObject.SetActive(false);
        // A toggle missing from the list gives index -1, so all panels stay hidden.
        switch (index) {
            case 0 :
                popupInfo.gameObject.SetActive(true);
                break;
            case 1 :
                popupSeason.gameObject.SetActive(true);
                break;
            case 2 :
                popupTrophy.gameObject.SetActive(true);
                break;
        }
    }

    public void setClub(BaseClubData club) {
        mClub = club;
        popupInfo.refresh();
    }

    public BaseClubData getClub() {
        return mClub;
    }
}

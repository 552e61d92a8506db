/*
 * A Unity debug screen for choosing a match server URL, a match file index and a player to follow,
 * then opening a match viewer. Its first Awake only registers a redirect check and loads the
 * splash scene; when this scene loads again, Awake restores saved choices from PlayerPrefs and
 * builds the player list, and Start then fills the UI. endPrepare reads the UI back, saves each
 * value through its setter and calls playMatch.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class DebugMatchViewer : MonoBehaviour
{
    /// <summary>
    /// Static, so it keeps its value across scene loads and only the first Awake takes the redirect
    /// path.
    /// </summary>
    static bool ready = false;
    /// <summary>
    /// Cached by checkRedirect so FindObjectOfType runs only until a LoadingScreen has been found.
    /// </summary>
    static LoadingScreen loading;
    public UIInput inputBaseURL;
    public UIPopupList popupListMatchIndex;
    public UIPopupList popupListPlayer;

    string userID;
    string matchIndex;
    /// <summary>
    /// Maps each player popup label to the user ID passed to the match; "None" maps to an empty ID.
    /// </summary>
    Dictionary<string, string> userDisplay;

	private void setMatchUrl(string url)
    {
        ConfigUrl.SetMatchURL(url);
    }

	void Awake()
    {
        if (ready == false)
        {
            ready = true;
            DebugRedirect.SetRedirect(checkRedirect, "0014 Debug Match Viewer");
            Application.LoadLevel("0101 Splash Screen");
        }
        else dataInit();
    }

    bool checkRedirect()
    {
        if (loading == null) loading = FindObjectOfType<LoadingScreen>();
        // Returns false while no LoadingScreen exists, so the check simply fails until one
        // appears.
        return loading != null && loading.isDebugMatchReady == true;
    }
    
    void Start()
    {
        inputBaseURL.value = ConfigUrl.MatchURL;
        popupListMatchIndex.value = matchIndex;

        string keyValue = string.Empty;
        popupListPlayer.items = new List<string>();
        foreach(var keyPart in userDisplay)
        {
            popupListPlayer.items.Add(keyPart.Key);
            // A saved empty ID matches "None"; if no entry matches, keyValue stays empty and no
            // player is preselected.
            if (keyPart.Value.Equals(userID)) keyValue = keyPart.Key;
        }
        popupListPlayer.value = keyValue;
    }

    public void endPrepare()
    {
        // The URL is lowercased before it is applied and saved.
        setMatchBaseURL(inputBaseURL.value.ToLower());
        setMatchIndex(popupListMatchIndex.value);
        // The popup value is used as a dictionary key, so a label missing from userDisplay throws
        // KeyNotFoundException.
        setUserID(userDisplay[popupListPlayer.value]);
        playMatch();
    }

    void dataInit()
    {
        // A saved URL is applied without rewriting it; the defaults go through setters so they are
        // also stored.
        if (PlayerPrefs.HasKey("BASEURL")) this.setMatchUrl(PlayerPrefs.GetString("BASEURL"));
        else this.setMatchBaseURL(ConfigUrl.MatchURL);
        if (PlayerPrefs.HasKey("FILEIDX")) this.matchIndex = PlayerPrefs.GetString("FILEIDX");
        else this.setMatchIndex("0");
        if (PlayerPrefs.HasKey("FILEIDX")) this.userID = PlayerPrefs.GetString("USERID");
        else this.setUserID(string.Empty);
        this.userDisplay = new Dictionary<string, string>();
        this.userDisplay.Add("None", string.Empty);
        this.userDisplay.Add("[Home] Shirt Number 1  [GK]", "[BOT1] Dummy A");
        this.userDisplay.Add("[Home] Shirt Number 2  [DC]", "[BOT1] Dummy B");
        this.userDisplay.Add("[Home] Shirt Number 3  [DC]", "[BOT1] Dummy C");
        this.userDisplay.Add("[Home] Shirt Number 4  [WB]", "[BOT1] Dummy D");
        this.userDisplay.Add("[Home] Shirt Number 5  [WB]", "[BOT1] Dummy E");
        this.userDisplay.Add("[Home] Shirt Number 6  [MF]", "[BOT1] Dummy F");
        this.userDisplay.Add("[Home] Shirt Number 7  [MF]", "[BOT1] Dummy G");
        this.userDisplay.Add("[Home] Shirt Number 8  [MW]", "[BOT1] Dummy H");
        this.userDisplay.Add("[Home] Shirt Number 9  [MW]", "[BOT1] Dummy I");
        this.userDisplay.Add("[Home] Shirt Number 10 [ST]", "[BOT1] Dummy J");
        this.userDisplay.Add("[Home] Shirt Number 11 [ST]", "[BOT1] Dummy K");

        this.userDisplay.Add("[Away] Shirt Number 1  [GK]", "[BOT2] Dummy A");
        this.userDisplay.Add("[Away] Shirt Number 2  [DC]", "[BOT2] Dummy B");
        this.userDisplay.Add("[Away] Shirt Number 3  [DC]", "[BOT2] Dummy C");
        this.userDisplay.Add("[Away] Shirt Number 4  [WB]", "[BOT2] Dummy D");
        this.userDisplay.Add("[Away] Shirt Number 5  [WB]", "[BOT2] Dummy E");
        this.userDisplay.Add("[Away] Shirt Number 6  [MF]", "[BOT2] Dummy F");
        this.userDisplay.Add("[Away] Shirt Number 7  [MF]", "[BOT2] Dummy G");
        this.userDisplay.Add("[Away] Shirt Number 8  [MW]", "[BOT2] Dummy H");
        this.userDisplay.Add("[Away] Shirt Number 9  [MW]", "[BOT2] Dummy I");
        this.userDisplay.Add("[Away] Shirt Number 10 [ST]", "[BOT2] Dummy J");
        this.userDisplay.Add("[Away] Shirt Number 11 [ST]", "[BOT2] Dummy K");

    }

    public void setMatchBaseURL(string baseUrl)
    {
        this.setMatchUrl(baseUrl);
        PlayerPrefs.SetString("BASEURL", baseUrl);
    }

    public void setMatchIndex(string index)
    {
        this.matchIndex = index;
        PlayerPrefs.SetString("FILEIDX", index);
    }

    public void setUserID(string id)
    {
        this.userID = id;
        PlayerPrefs.SetString("USERID", id);
    }

    public void playMatch()
    {
        // The index is appended as text, so index "3" gives the match name "AOTEST_AB003".
        MatchController.SetUpMatch(userID, "AOTEST_AB00" + this.matchIndex, true);
        Application.LoadLevel("0015 Custom Match Viewer");
    }

}

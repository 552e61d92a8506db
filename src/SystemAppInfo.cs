/*
 * Holds the startup app information that one server token carries: build numbers and store links
 * for each platform, disk asset entries, notices and maintenance state. syncSystemAppInfoWithJSON
 * must run before the per-platform getters. Those getters look up the key from
 * UtilTextFormat.GetPlatformString and fall back to a default when that key is absent.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class SystemAppInfo{
    [System.Serializable]
    public class BaseAppInfo{
        public Dictionary<string, int> buildVersions;
        public Dictionary<string, DiskAssetsData> diskAssets;
        public Dictionary<string, string> appStoreUrl; 
        public List<NoticeData> systemNotices;
        public MaintenanceInfo maintenanceInfo;
        
        [System.Serializable]
        public class DiskAssetsData{
            public int version;
            public string file;
        }
    }

    [System.Serializable]
    public class NoticeData{
        public string title;
        public string message;
        public string layout;
        public string timeInfo;
    }

    [System.Serializable]
    public class MaintenanceInfo{
        public bool isOngoing;
        public string timeInfo;
    }

    //--------------------------//
    private static SystemAppInfo Instance;
    private BaseAppInfo _infoData;
    /// <summary>
    /// Kept outside the deserialized data, so a later sync does not reset whether notices were
    /// read; only Destroy, by dropping the instance, starts it over as false.
    /// </summary>
    private bool _isNoticeRead;

    public SystemAppInfo (){}

    public static SystemAppInfo GetInstance(){
        if (Instance == null){
            Instance = new SystemAppInfo();
        }
        return Instance;
    }

    public static void Destroy(){
        Instance = null;
    }

    public void syncSystemAppInfoWithJSON(JToken token){
        // Replaces all app info at once; nothing from an earlier sync is merged in.
        _infoData = token.ToObject<BaseAppInfo>();
    }

    public int getBuildVersion(){
        int result;
        string platformString = UtilTextFormat.GetPlatformString();
        // Gives -1 when the map has no entry for the current platform string, so an absent version
        // never throws a missing-key error.
        result = _infoData.buildVersions.ContainsKey(platformString) ? _infoData.buildVersions[platformString] : -1;
        return result;
    }

    public string getStoreUrl(){
        string platformString = UtilTextFormat.GetPlatformString();
        // Falls back to an empty string in the same way when no store link exists for this
        // platform.
        return _infoData.appStoreUrl.ContainsKey(platformString) ? _infoData.appStoreUrl[platformString] : string.Empty;
    }

    public bool isNoticeRead{
        get{ return _isNoticeRead; }
        set{ _isNoticeRead = value; }
    }

    public BaseAppInfo infoData{
        get{ return _infoData; }
    }
}

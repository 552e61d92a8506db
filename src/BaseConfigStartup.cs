/*
 * Startup settings as plain public fields: a maintenance flag, build versions, disk asset entries,
 * store links and system notices.
 */
using System.Collections.Generic;

public class BaseConfigStartup
{
    public class DiskAssetsData
    {
        public int version;
        public string file;
    }
    public class NoticeData
    {
        public string title;
        public string message;
        public string layout;
        public string timeInfo;
    }

    /// <summary>
    /// All reference fields start null until assigned.
    /// </summary>
    public bool isMaintenance;
    public Dictionary<string, int> buildVersions;
    public Dictionary<string, DiskAssetsData> diskAssets;
    public Dictionary<string, string> appStoreUrl;
    public List<NoticeData> systemNotices;
}

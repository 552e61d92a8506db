/*
 * Holds the player's identity, device details and tutorial phase in one shared instance. On first
 * construction it loads the saved user id and GUID through UserPersistence, and creates and saves
 * a new GUID when none is stored. updateIntroPhase moves the phase only forward along
 * SystemConfig's introPhases order and passes each advance to
 * ProfileRequestHandler.UpdateIntroPhase.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UserAccount {
    
    public class DeviceData{
        public string platform;
        public string os;
        public string model;
        public string name;
        public int sys_mem;
        public string auth_id;
        public string push_token;

        /// <summary>
        /// Operating system, model, name and memory come from Unity's SystemInfo at construction;
        /// the other fields come from the caller.
        /// </summary>
        public DeviceData(string _platform, string _authId, string _pushToken){
            os = SystemInfo.operatingSystem;
            model = SystemInfo.deviceModel;
            name = SystemInfo.deviceName;
            sys_mem = SystemInfo.systemMemorySize;

            platform = _platform;
            auth_id = _authId;
            push_token = _pushToken;
        }
    }

    private static UserAccount	Instance;

    public string userID;
    public string guid;
    public string introPhase;
    public DeviceData device;
    public BaseDailyLogin loginInfo;

    public UserAccount (){
        userID = UserPersistence.GetUserID();
        guid = UserPersistence.GetGUID();

        if (string.IsNullOrEmpty(guid))
            generateNewGuid();          
    }

    public static UserAccount GetInstance(){
        if (Instance == null){
            Instance = new UserAccount();
        }
        return Instance;
    }

    public void generateNewGuid(){
        guid = UtilGeneral.GetGUID();
        // The new GUID is saved at once, so the next construction loads it instead of generating
        // another.
        UserPersistence.SetGUID(guid);
        Debug.LogWarning("New GUID : " + guid);
    }

    public static void Destroy(){
        Instance = null;
    }

    public void updateIntroPhase(string phase){
        List<string> phases = SystemConfig.GetInstance().config.introPhases;
        int newIndex = phases.IndexOf(phase);

        if (newIndex == -1)
            return;

        // With phases [a, b, c] and introPhase b, a call with c advances (2 > 1) while a call with
        // a is ignored; an empty or unlisted current phase lets any listed phase through.
        if (string.IsNullOrEmpty(introPhase) || newIndex > phases.IndexOf(introPhase)){
            introPhase = phase;
            ProfileRequestHandler.UpdateIntroPhase(phase);
        }
    }
}

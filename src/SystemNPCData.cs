/*
 * Turns a server array of non-player characters into BaseUserNpc objects and finds them by userID.
 * Each object is filled by its own syncDataWithJSON under the chardata key. Lookup is a linear
 * scan that returns the first match or null.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class SystemNPCData {
    
    private static SystemNPCData Instance;

    private List<BaseUserNpc> listSystemNPCData;

    public SystemNPCData (){
        listSystemNPCData = new List<BaseUserNpc>();
    }

    public static SystemNPCData GetInstance(){
        if (Instance == null){
            Instance = new SystemNPCData();
        }
        return Instance;
    }

    public static void Destroy(){
        Instance = null;
    }

    public void syncSystemNPCDataWithJSON(JToken jsondata){
        // The token is first split into its elements, one JToken per character, and each gets a
        // fresh BaseUserNpc.
        List<JToken> datas = jsondata.ToObject<List<JToken>>();
        // A new list is built rather than the old one cleared, so entries added with
        // addSystemNPCData before a sync do not survive it.
        listSystemNPCData = new List<BaseUserNpc>();
        foreach (JToken data in datas) {
            BaseUserNpc temp = new BaseUserNpc();
            temp.syncDataWithJSON("chardata", data);
            listSystemNPCData.Add(temp);
        }
    }

    public void addSystemNPCData(BaseUserNpc baseSystemNPCData){
        listSystemNPCData.Add(baseSystemNPCData);    
    }

    public void removeSystemNPCData(BaseUserNpc baseSystemNPCData){
        listSystemNPCData.Remove(baseSystemNPCData);    
    }

    public void removeSystemNPCDataById(string id){
        BaseUserNpc baseSystemNPCData = getSystemNPCDataById(id);
        removeSystemNPCData(baseSystemNPCData);
    }

    public BaseUserNpc getSystemNPCDataById(string id){
        foreach (BaseUserNpc baseSystemNPCData in listSystemNPCData) {
            if (baseSystemNPCData.userID == id){
                return baseSystemNPCData;
            }
        } 
        return null;
    }
}

/*
 * Holds two server tables, quest definitions and quest cities, each replaced wholesale by its own
 * sync method. Quests are found by questID and cities by cityID. Each lookup scans in order and
 * returns the first entry whose id equals the argument, or null if none does; the city list can
 * also be read whole.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Newtonsoft.Json.Linq;

public class SystemQuest {
    
    private static SystemQuest Instance;
    private List<BaseSystemQuestData> listSystemQuestData;
    private List<BaseSystemQuestCityData> listSystemQuestCityData;

    public SystemQuest (){
        listSystemQuestData = new List<BaseSystemQuestData>();
        listSystemQuestCityData = new List<BaseSystemQuestCityData>();
    }

    public static SystemQuest GetInstance(){
        if (Instance == null){
            Instance = new SystemQuest();
        }
        return Instance;
    }

    public static void Destroy(){
        Instance = null;
    }

    public void syncSystemQuestDataWithJSON(JToken jsondata){
        listSystemQuestData = jsondata.ToObject<List<BaseSystemQuestData>>();

    }

    public void syncSystemQuestCityDataWithJSON(JToken jsondata){
        listSystemQuestCityData = jsondata.ToObject<List<BaseSystemQuestCityData>>();
    }

    public BaseSystemQuestData getSystemQuestDataById(string questID){
        foreach (BaseSystemQuestData temp in listSystemQuestData) {
            // Equals is called on the stored id, so the comparison is an exact, case-sensitive
            // string match.
            if(temp.questID.Equals(questID)){
                return temp;
            }
        }

        return null;
    }  

    /// <summary>
    /// Returns the stored list itself, which a later city sync replaces rather than updates.
    /// </summary>
    public List<BaseSystemQuestCityData> getSystemQuestCityData()
    {
        return listSystemQuestCityData;
    }

    public BaseSystemQuestCityData getSystemQuestCityDataById(string cityID){
        foreach (BaseSystemQuestCityData temp in listSystemQuestCityData) {
            if(temp.cityID.Equals(cityID)){
                return temp;
            }
        }
        
        return null;
    }  
}

/*
 * Builds cutscene entries from a server array by passing each element to the BaseSystemCutscene
 * constructor, and finds them by cutsceneId with a first-match scan.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class SystemCutsceneData {
    
    private static SystemCutsceneData Instance;
    private List<BaseSystemCutscene> listSystemCutscene;

    public SystemCutsceneData (){
        listSystemCutscene = new List<BaseSystemCutscene>();
    }

    public static SystemCutsceneData GetInstance(){
        if (Instance == null){
            Instance = new SystemCutsceneData();
        }
        return Instance;
    }

    public static void Destroy(){
        Instance = null;
    }

    public void syncSystemCutsceneWithJSON(JToken jsondata){
        // Clears the existing list in place, so a resync never keeps entries from an earlier call.
        listSystemCutscene.Clear();

        // Each array element is cast to JObject, so a non-object element throws and stops the loop
        // with the earlier elements already added.
        foreach (JObject item in jsondata){
            listSystemCutscene.Add(new BaseSystemCutscene(item));
        }
    }

    public BaseSystemCutscene getSystemCutsceneById(string id){
        foreach (BaseSystemCutscene baseCutscene in listSystemCutscene) {
            if (baseCutscene.cutsceneId == id){
                return baseCutscene;
            }
        } 
        return null;
    }
}

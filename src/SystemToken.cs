/*
 * Keeps token definitions from the server in one shared list, reached through methods named for
 * keys, and finds them by itemID with a first-match linear scan. A sync replaces the list object,
 * discarding any local additions or removals.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class SystemToken {
    
    private static SystemToken	Instance;
    private List<BaseSystemToken> listTokens;

    public SystemToken (){
        listTokens = new List<BaseSystemToken>();
    }

    public static SystemToken GetInstance(){
        if (Instance == null){
            Instance = new SystemToken();
        }
        return Instance;
    }

    public static void Destroy(){
        Instance = null;
    }

    public void syncSystemKeysWithJSON(JToken jsondata){
        listTokens = jsondata.ToObject<List<BaseSystemToken>>();
    }

    public void addKey(BaseSystemToken baseKey){
        listTokens.Add(baseKey);    
    }
    
    public void removeKey(BaseSystemToken baseKey){
        listTokens.Remove(baseKey);    
    }
    
    /// <summary>
    /// An id with no match yields null, so nothing is removed.
    /// </summary>
    public void removeKeyById(string id){
        BaseSystemToken baseKey = getKeyById(id);
        removeKey(baseKey);
    }
    
    public BaseSystemToken getKeyById(string id){
        foreach (BaseSystemToken baseKey in listTokens) {
            if (baseKey.itemID == id){
                return baseKey;
            }
        } 
        return null;
    }
}

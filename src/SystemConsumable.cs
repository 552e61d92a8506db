/*
 * Holds consumable item definitions from the server in one shared list. Lookups go by itemID from
 * first to last, so with duplicate ids the first match wins. A sync swaps in a new list, so local
 * adds and removes last only until the next sync.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class SystemConsumable {

    private static SystemConsumable	Instance;
    private List<BaseSystemConsumable> listConsumables;
    
    public SystemConsumable (){
        listConsumables = new List<BaseSystemConsumable>();
    }
    
    public static SystemConsumable GetInstance(){
        if (Instance == null){
            Instance = new SystemConsumable();
        }
        return Instance;
    }
    
    public static void Destroy(){
        Instance = null;
    }
    
    public void syncSystemConsumableWithJSON(JToken jsondata){
        listConsumables = jsondata.ToObject<List<BaseSystemConsumable>>();
    }
    
    public void addConsumable(BaseSystemConsumable baseConsumable){
        listConsumables.Add(baseConsumable);    
    }
    
    public void removeConsumable(BaseSystemConsumable baseConsumable){
        listConsumables.Remove(baseConsumable);    
    }
    
    /// <summary>
    /// Looks the item up first and removes that exact instance; an id that is not found removes
    /// nothing.
    /// </summary>
    public void removeConsumableById(string id){
        BaseSystemConsumable baseConsumable = getConsumableById(id);
        removeConsumable(baseConsumable);
    }
    
    public BaseSystemConsumable getConsumableById(string id){
        foreach (BaseSystemConsumable baseConsumable in listConsumables) {
            if (baseConsumable.itemID == id){
                return baseConsumable;
            }
        } 
        return null;
    }
}

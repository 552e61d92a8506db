/*
 * Holds equipment definitions received from the server in one shared list. Lookups compare itemID
 * in list order and return the first match or null. Syncing replaces the list object, so changes
 * from addEquipment or removeEquipment are lost at the next sync.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class SystemEquipment {

    private static SystemEquipment	Instance;
    private List<BaseSystemEquipment> listEquipments;
    
    public SystemEquipment (){
        listEquipments = new List<BaseSystemEquipment>();
    }
    
    public static SystemEquipment GetInstance(){
        if (Instance == null){
            Instance = new SystemEquipment();
        }
        return Instance;
    }
    
    public static void Destroy(){
        Instance = null;
    }
    
    public void syncSystemEquipmentWithJSON(JToken jsondata){
        listEquipments = jsondata.ToObject<List<BaseSystemEquipment>>();
    }
    
    public void addEquipment(BaseSystemEquipment baseEquipment){
        listEquipments.Add(baseEquipment);    
    }
    
    public void removeEquipment(BaseSystemEquipment baseEquipment){
        listEquipments.Remove(baseEquipment);    
    }
    
    /// <summary>
    /// Removal goes through the same lookup, so with duplicate ids only the first matching entry is
    /// removed per call.
    /// </summary>
    public void removeEquipmentById(string id){
        BaseSystemEquipment baseEquipment = getEquipmentById(id);
        removeEquipment(baseEquipment);
    }
    
    public BaseSystemEquipment getEquipmentById(string id){
        foreach (BaseSystemEquipment baseEquipment in listEquipments) {
            if (baseEquipment.itemID == id){
                return baseEquipment;
            }
        } 
        return null;
    }
}

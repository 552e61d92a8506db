/*
 * Stores the equipment shop contents and a list of timed discount events, both read from one token
 * that holds contentData and evtDiscounts keys. getDiscount picks a discount for an item from the
 * current time and whether the price is premium.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class SystemShopEquipments {
    
    private static SystemShopEquipments Instance;
    BaseShopEquipmentsData equipmentShopData;
    List<BaseShopEquipmentsData.EventDiscountsData> equipmentDiscounts;

    public SystemShopEquipments (){
        equipmentShopData = new BaseShopEquipmentsData ();
        equipmentDiscounts = new List<BaseShopEquipmentsData.EventDiscountsData> ();
    }

    public static SystemShopEquipments GetInstance(){
        if (Instance == null){
            Instance = new SystemShopEquipments();
        }
        return Instance;
    }

    public static void Destroy(){
        Instance = null;
    }

    public void syncSystemShopWithJSON (JToken jsondata)
    {
        equipmentShopData = jsondata ["contentData"].ToObject<BaseShopEquipmentsData> ();
        equipmentDiscounts = jsondata ["evtDiscounts"].ToObject<List<BaseShopEquipmentsData.EventDiscountsData>> ();
    }

    public BaseShopEquipmentsData getSystemShopEquip()
    {
        return equipmentShopData;
    }

    public int getDiscount (string itemID, bool isPremium)
    {
        // Windows include both ends: with timeStart 100, timeEnd 200 and a timestamp of 200, the
        // event still applies.
        int timestamp = UtilTime.GetCurrentTimestamp ();

        foreach (BaseShopEquipmentsData.EventDiscountsData data in equipmentDiscounts) {
            if (data.timeStart <= timestamp && data.timeEnd >= timestamp) {
                // The first active event in list order whose type fits wins: all matches
                // everything, cash only non-premium prices, gold only premium prices, and specific
                // only the same itemID.
                if (data.discType == "all" || (data.discType == "cash" && !isPremium) || (data.discType == "gold" && isPremium == true) || (data.discType == "specific" && data.itemID == itemID)) {
                    return data.discVal;
                }
            }            
        }
        // Zero means no active event matched.
        return 0;
    }
}

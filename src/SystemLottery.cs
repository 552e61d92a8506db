/*
 * Keeps the server's lottery machine definitions in a shared list and finds them by the machine
 * field rather than by an item id. A sync swaps in a new list, and add and remove work on
 * whichever list is current.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class SystemLottery {
    static SystemLottery Instance;

    List<BaseSystemLottery> listLottery;
    public SystemLottery ()
    {
        listLottery = new List<BaseSystemLottery> ();
    }

    public static SystemLottery GetInstance ()
    {
        if (Instance == null) {
            Instance = new SystemLottery ();
        }
        return Instance;
    }

    public static void Destroy ()
    {
        Instance = null;
    }

    public void syncSystemLotteryWithJSON (JToken jsondata)
    {
        listLottery = jsondata.ToObject<List<BaseSystemLottery>> ();
    }

    public void addSystemLottery (BaseSystemLottery baseSystemLottery)
    {
        listLottery.Add (baseSystemLottery);
    }

    public void removeSystemLottery (BaseSystemLottery baseSystemLottery)
    {
        listLottery.Remove (baseSystemLottery);
    }

    public void removeSystemLotteryById (string id)
    {
        BaseSystemLottery baseLottery = getSystemLotteryById (id);
        removeSystemLottery (baseLottery);
    }

    /// <summary>
    /// Returns the live list rather than a copy, so callers see later adds and removes, but a list
    /// fetched before a sync keeps the old entries.
    /// </summary>
    public List<BaseSystemLottery> getAllSystemLottery(){
        return listLottery;
    }

    public BaseSystemLottery getSystemLotteryById (string id)
    {
        foreach (BaseSystemLottery baseLottery in listLottery) {
            if (baseLottery.machine == id) {
                return baseLottery;
            }
        } 
        return null;
    }
}

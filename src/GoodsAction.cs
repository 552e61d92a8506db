/*
 * Uses a consumable item for the local player through a lazily created singleton that holds the
 * consumable catalogue and the player. One unit is deducted first, then any energy and condition
 * effects are applied, and only then is the server told.
 */
using UnityEngine;
public class GoodsAction
{
    private static GoodsAction Instance;
    private SystemConsumable systemConsumable;
    private UserSelf user;
    public GoodsAction()
    {
        systemConsumable = SystemConsumable.GetInstance();
        user = UserSelf.GetInstance();
    }
    public static GoodsAction GetInstance()
    {
        if (Instance == null)
        {
            Instance = new GoodsAction();
            
        }
        return Instance;
    }
    /// <summary>
    /// After this, the next GetInstance builds a fresh instance that fetches both references again.
    /// </summary>
    public static void Destroy()
    {
        Instance = null;
    }

    /// <summary>
    /// 使用道具.
    /// </summary>
    /// <returns>The consumable.</returns>
    /// <param name="itemID">Item ID.</param>
    public Newtonsoft.Json.Linq.JObject useConsumable(string itemID)
    {
        Newtonsoft.Json.Linq.JObject result = new Newtonsoft.Json.Linq.JObject();
        BaseSystemConsumable baseSystemConsumable = systemConsumable.getConsumableById(itemID);
        // On a false return the result is "#1002", and no effect or server call follows.
        if (!user.modifyConsumables(itemID, -1))
        {   
            result["error"] = "#1002"; //道具不足
            return result;
        }
        // Each effect key is optional and is applied only when present.
        if (baseSystemConsumable.effect.ContainsKey("energy"))
        {
            user.modifyEnergy(baseSystemConsumable.effect["energy"]);
        }
        if (baseSystemConsumable.effect.ContainsKey("condition"))
        {
            user.modifyCondition(baseSystemConsumable.effect["condition"]);
        }
        ConsumableRequestHandler.UseConsumable(itemID);
        // "#0" marks success.
        result["error"] = "#0";
        return result;

    }
}

/*
 * Keeps the server's card definitions in one shared list and finds them by itemID with a linear
 * scan that returns the first match or null. A sync replaces the whole list, dropping any cards
 * added or removed locally before it.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class SystemCard {
    
    private static SystemCard Instance;
    private List<BaseSystemCard> listCards;

    public SystemCard (){
        listCards = new List<BaseSystemCard>();
    }

    public static SystemCard GetInstance(){
        if (Instance == null){
            Instance = new SystemCard();
        }
        return Instance;
    }

    public static void Destroy(){
        Instance = null;
    }

    public void syncSystemCardWithJSON(JToken jsondata){
        listCards = jsondata.ToObject<List<BaseSystemCard>>();
    }

    public void addCard(BaseSystemCard baseCard){
        listCards.Add(baseCard);    
    }
    
    public void removeCard(BaseSystemCard baseCard){
        listCards.Remove(baseCard);    
    }
    
    /// <summary>
    /// An unknown id gives null from the lookup, and removing null leaves the list unchanged unless
    /// it holds a null entry.
    /// </summary>
    public void removeCardById(string id){
        BaseSystemCard baseCard = getCardById(id);
        removeCard(baseCard);
    }

    public BaseSystemCard getCardById(string id){
        foreach (BaseSystemCard baseCard in listCards) {
            if (baseCard.itemID == id){
                return baseCard;
            }
        } 
        return null;
    }
}

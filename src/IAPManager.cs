/*
 * Sells five store products; when the store answers that one was paid, OnPurchase adds its amount
 * to the player's points, upgrade kits or oil and saves. Every Buy method passes the same
 * OnPurchase callback.
 */
using Stores;
using UnityEngine;

/// <summary>
/// In-app purchases through the store.
/// </summary>
public class IAPManager : MonoBehaviour
{
    private static IAPManager _instance;

    public static IAPManager Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        // Instance holds whichever IAPManager woke last, and is null before any Awake.
        _instance = this;
    }

    public void BuyPoint1500()
    {
        // Each id here must match a case in OnPurchase exactly, or a paid purchase grants nothing.
        Store.Purchase("point1500", OnPurchase);
    }

    public void BuyPoint6000()
    {
        Store.Purchase("point6000", OnPurchase);
    }

    public void BuyPoint10000()
    {
        Store.Purchase("point10000", OnPurchase);
    }

    public void BuyUpgradeKit150()
    {
        Store.Purchase("upgradekit150", OnPurchase);
    }

    public void BuyStamina5000()
    {
        Store.Purchase("stamina5000", OnPurchase);
    }

    // Only a paid answer grants what the product's name says, and the grant is saved at once.
    void OnPurchase(string productId, bool paid)
    {
        if (!paid)
            return;

        // An id with no case falls through without a grant, yet the data is still saved.
        switch (productId)
        {
            case "point1500": PlayerData.Instance.playerPoint += 1500; break;
            case "point6000": PlayerData.Instance.playerPoint += 6000; break;
            case "point10000": PlayerData.Instance.playerPoint += 10000; break;
            case "upgradekit150": PlayerData.Instance.normalKit += 150; break;
            case "stamina5000": PlayerData.Instance.oil += 5000; break;
        }
        DataManager.Save();
    }
}

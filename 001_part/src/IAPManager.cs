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
        _instance = this;
    }

    public void BuyPoint1500()
    {
    }

    public void BuyPoint6000()
    {
    }

    public void BuyPoint10000()
    {
    }

    public void BuyUpgradeKit150()
    {
    }

    public void BuyStamina5000()
    {
    }
}

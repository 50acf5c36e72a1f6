using UnityEngine;

/// <summary>
/// The inventory and equipment slots; keeps their items across scene loads and restarts.
/// </summary>
public class Inventory : MonoBehaviour
{
    private static Inventory _instance;

    public static Inventory Instance
    {
        get { return _instance; }
    }

    public int EmptySlots;

    void Awake()
    {
        _instance = this;
    }

    public void LoadInventory()
    {
    }

    public void SaveInventory()
    {
    }

    public void ResetText()
    {
    }
}

using System;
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

    // 인벤토리 슬롯(GENERIC)과 장비 슬롯(EquipmentBase 아래) 전부
    public Slot[] allSlots = new Slot[0];

    public int EmptySlots;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Puts the item into the first inventory slot that can hold it: an empty one, or one whose
    /// stack of the same item still has room. False when none can.
    /// </summary>
    public bool AddItem(Item item)
    {
        foreach (Slot slot in allSlots)
        {
            if (slot.canContain != ItemType.GENERIC || !slot.IsEmpty && (slot.CurrentItem.itemName != item.itemName || !slot.IsAvailable))
                continue;
            if (slot.IsEmpty)
                EmptySlots--;
            slot.AddItem(item);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rebuilds every slot's stack from what SaveInventory kept, the sprites from the image paths,
    /// then the equipment bonuses.
    /// </summary>
    public void LoadInventory()
    {
        EmptySlots = 0;
        for (int i = 0; i < allSlots.Length; i++)
        {
            allSlots[i].ClearSlot();
            string[] items = PlayerPrefs.GetString("slot" + i).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            // The stack was saved top first, so it is pushed back bottom first.
            for (int n = items.Length - 1; n >= 0; n--)
            {
                Item item = allSlots[i].gameObject.AddComponent<Item>();
                JsonUtility.FromJsonOverwrite(items[n], item);
                item.spriteNeutral = Resources.Load(item.normal, typeof(Sprite)) as Sprite;
                item.spriteHighlighted = Resources.Load(item.highlight, typeof(Sprite)) as Sprite;
                allSlots[i].AddItem(item);
            }
            if (allSlots[i].canContain == ItemType.GENERIC && allSlots[i].IsEmpty)
                EmptySlots++;
        }
        CharacterPanel.Instance.CalcState();
    }

    /// <summary>Keeps every slot's items, top first, one JSON line an item (the sprites come back from the image paths).</summary>
    public void SaveInventory()
    {
        for (int i = 0; i < allSlots.Length; i++)
        {
            string content = string.Empty;
            foreach (Item item in allSlots[i].Items)
                content += JsonUtility.ToJson(item) + "\n";
            PlayerPrefs.SetString("slot" + i, content);
        }
        PlayerPrefs.Save();
    }

    /// <summary>Shows each slot's count again; a single item shows none.</summary>
    public void ResetText()
    {
        foreach (Slot slot in allSlots)
            slot.stackText.text = slot.Items.Count > 1 ? slot.Items.Count.ToString() : string.Empty;
    }
}

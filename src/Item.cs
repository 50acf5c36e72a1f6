using UnityEngine;

public enum ItemType { GENERIC, SWORD, AXE, MACE, CANNON, ENGINE, GEAR, SYLINDER }

public enum Quality { NORMAL, RARE, EPIC, REGEND }

/// <summary>
/// An item in the field or in a slot. The Setting scripts copy its values from an
/// EquipmentData.Item row.
/// </summary>
public class Item : MonoBehaviour
{
    // SwordSetting writes Item.ItemType.X and Item.Quality.X: the same values as the top-level enums.
    public static class ItemType
    {
        public const global::ItemType GENERIC = global::ItemType.GENERIC, SWORD = global::ItemType.SWORD, AXE = global::ItemType.AXE,
            MACE = global::ItemType.MACE, CANNON = global::ItemType.CANNON, ENGINE = global::ItemType.ENGINE,
            GEAR = global::ItemType.GEAR, SYLINDER = global::ItemType.SYLINDER;
    }

    public static class Quality
    {
        public const global::Quality NORMAL = global::Quality.NORMAL, RARE = global::Quality.RARE, EPIC = global::Quality.EPIC, REGEND = global::Quality.REGEND;
    }

    public global::ItemType type;
    public global::Quality quality;

    public Sprite spriteNeutral;
    public Sprite spriteHighlighted;

    public int maxSize;

    public string normal, highlight;
    public string itemName, qualityName, selectItem;
    public string optionA, optionB, optionC, optionD, optionE;

    public int limitLevel, price, minAttack, maxAttack, meanAttack;
    public int healthUp, staminaUp, attackUp, defenceUp, comboUp, isSkill, criticalUp, sturnUp;
    public int boomAttackUp, maxBulletUp, maxBoomUp, speedUp, longAttackSpeedUp, hillKitUp;

    /// <summary>Used from its slot: the slot's top item is taken off the stack.</summary>
    public void Use(Slot slot)
    {
        slot.Items.Pop();
    }

    // An equipment drop the player walks into goes into the inventory; with no room it stays where it lies.
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && Inventory.Instance.AddItem(this))
        {
            transform.SetParent(Inventory.Instance.transform);
            gameObject.SetActive(false);
        }
    }
}

// The town's inventory and equipment slots (in ButtonManager's equipment window), and field drops.
// Words: "drop:KIND" (a field drop of that kind, axe sword mace cannon engine gear or sylinder,
// rolls under the "DungoenMonsterGenerator" and the player walks into it) and "swap:FROM:TO" (drags
// a slot's items onto another slot: Slot0..Slot7, Weapon, Cannon, Engine, Gear, Sylinder). Each
// slot shows the name, quality and stats of its top item as its tooltip would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class ItemsScene
{
    static readonly Dictionary<string, Type> Drops = new Dictionary<string, Type>
    {
        { "axe", typeof(AxeSetting) }, { "sword", typeof(SwordSetting) }, { "mace", typeof(MaceSetting) },
        { "cannon", typeof(CannonSetting) }, { "engine", typeof(EngineSetting) }, { "gear", typeof(GearSetting) },
        { "sylinder", typeof(SylinderSetting) },
    };
    static readonly (string name, ItemType type)[] Equipment =
        { ("Weapon", ItemType.SWORD), ("Cannon", ItemType.CANNON), ("Engine", ItemType.ENGINE), ("Gear", ItemType.GEAR), ("Sylinder", ItemType.SYLINDER) };

    public static void Build()
    {
        Scene.Words["drop"] = Drop;
        Scene.Words["swap"] = Swap;

        GameObject window = Scene.Live<ButtonManager>().FirstOrDefault()?.equipWindow ?? Scene.Object("equipWindow");
        Inventory inventory = Scene.Live<Inventory>().FirstOrDefault() ?? Scene.Add<Inventory>("Inventory");
        if (!Scene.Live<CharacterPanel>().Any()) Scene.Add<CharacterPanel>("CharacterPanel");
        inventory.allSlots = Slots(window);

        DungonMonsterGenerator generator = Scene.Add<DungonMonsterGenerator>("DungoenMonsterGenerator");
        generator.monsterLowLevel = 1;
        generator.monsterHighLevel = 2;
        foreach (string kind in Drops.Keys) DropPrefab("Drops/" + kind, Drops[kind]);
    }

    /// <summary>"FROM:TO": drags a slot's items onto another slot (the town's and the tutorial's).</summary>
    internal static void Swap(string arg)
    {
        Slot from = Inventory.Instance.allSlots.First(s => s.name == arg.Split(':')[0]), to = Inventory.Instance.allSlots.First(s => s.name == arg.Split(':')[1]);
        if (!from.gameObject.activeInHierarchy || from.IsEmpty) Console.WriteLine("  nothing to drag there (is the equipment window open?)");
        else Slot.SwapItems(from, to);
    }

    /// <summary>A drop prefab: its Item, the Setting script that rolls it, and its glow.</summary>
    public static GameObject DropPrefab(string path, Type setting)
    {
        return Scene.Prefab(path, go =>
        {
            Component script = go.AddComponent(setting);
            setting.GetField("item").SetValue(script, go.AddComponent<Item>());
            setting.GetField("pSystem").SetValue(script, Scene.Object("glow", go).AddComponent<ParticleSystem>());
        });
    }

    /// <summary>The bag's eight slots and the five equipment slots, in the window that holds them (the town's, the field's, the lobby's).</summary>
    public static Slot[] Slots(GameObject window)
    {
        GameObject bag = Scene.Object("InventoryBase", window), equipmentBase = Scene.Object("EquipmentBase", window);
        return Enumerable.Range(0, 8).Select(i => NewSlot("Slot" + i, bag, ItemType.GENERIC))
            .Concat(Equipment.Select(e => NewSlot(e.name, equipmentBase, e.type))).ToArray();
    }

    /// <summary>A slot as the window holds it: icon, button, count text, and the host's tooltip label.</summary>
    public static Slot NewSlot(string name, GameObject parent, ItemType canContain)
    {
        GameObject go = Scene.Object(name, parent);
        go.AddComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        Slot slot = go.AddComponent<Slot>();
        slot.canContain = canContain;
        slot.stackText = Scene.Object("stackText", go).AddComponent<Text>();
        slot.stackText.gameObject.AddComponent<RectTransform>();
        slot.slotEmpty = new Sprite { name = "slotEmpty" };
        slot.slotHighlight = new Sprite { name = "slotHighlight" };
        go.AddComponent<Tooltip>().label = Scene.Object(name, go).AddComponent<Text>();
        return slot;
    }

    /// <summary>A field drop of that kind rolls (its Start), then the player walks into it.</summary>
    static void Drop(string kind)
    {
        GameObject drop = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Drops/" + kind));
        Scene.Run(0.1f);
        Scene.Send(drop, "OnTriggerEnter", Scene.PlayerCollider());
        if (drop.activeSelf) Console.WriteLine($"  {drop.name} stays on the field: {Tooltip.Describe(drop.GetComponent<Item>())}");
    }

    /// <summary>The host's drawing of a slot's tooltip: its top item's name, quality and stats.</summary>
    class Tooltip : MonoBehaviour
    {
        public Text label;

        void LateUpdate()
        {
            Slot slot = GetComponent<Slot>();
            label.text = slot.IsEmpty ? "-" : Describe(slot.CurrentItem) + (slot.Items.Count > 1 ? " x" + slot.Items.Count : "");
        }

        public static string Describe(Item i)
        {
            var bonuses = new[] { ("health", i.healthUp), ("stamina", i.staminaUp), ("attack", i.attackUp), ("defence", i.defenceUp),
                ("combo", i.comboUp), ("critical", i.criticalUp), ("stun", i.sturnUp), ("bomb attack", i.boomAttackUp), ("bullets", i.maxBulletUp),
                ("bombs", i.maxBoomUp), ("speed", i.speedUp), ("fire rate", i.longAttackSpeedUp), ("heal kits", i.hillKitUp) };
            return $"{i.itemName} ({i.qualityName}, {i.type}, level {i.limitLevel})" + (i.maxAttack > 0 ? $" attack {i.minAttack}-{i.maxAttack}" : "")
                + string.Concat(bonuses.Where(b => b.Item2 != 0).Select(b => $" {b.Item1} +{b.Item2}%")) + (i.isSkill != 0 ? $" skill {i.isSkill}" : "");
        }
    }
}

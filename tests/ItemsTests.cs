/*
 * Checks equipment drops and the inventory in a scene the constructor builds for each test. It
 * boots the shared player data, sets the generator's monster level band to 1–2, adds a tagged
 * player collider and builds the equipment window. Drops come either from a Setting script that
 * rolls them in its Start (Drop) or as bare Items (Loose). WalkInto hands a drop to the inventory
 * by sending OnTriggerEnter with the player's collider. Slot swaps then drive the CharacterPanel
 * bonuses and the equipped names in the player data, and saving is checked by destroying the
 * window and building it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Equipment drops, the inventory and equipment slots, their bonuses and their saving.</summary>
public class ItemsTests
{
    /// <summary>
    /// Field initializers run before the constructor body, so World.Boot has already run when the
    /// constructor sets the player level and builds the scene.
    /// </summary>
    readonly PlayerData p = World.Boot();
    /// <summary>
    /// Its monsterLowLevel and monsterHighLevel form the level band that the Setting scripts roll
    /// their rows from; the last-band test raises it from 1–2 to 42–45.
    /// </summary>
    readonly DungonMonsterGenerator generator;
    readonly Collider player;
    GameObject window;
    Inventory inventory;
    Slot[] bag, equipment;   // equipment: weapon, cannon, engine

    public ItemsTests()
    {
        // English is set so that items fill their text from the English columns (itemNameEng,
        // qualityEng), which are the ones AssertFilledFrom compares.
        Application.systemLanguage = SystemLanguage.English;
        p.playerLevel = 1;
        generator = Scene.Add<DungonMonsterGenerator>("DungoenMonsterGenerator");
        generator.monsterLowLevel = 1;
        generator.monsterHighLevel = 2;
        // WalkInto passes this collider as the one that entered the drop's trigger.
        player = Scene.Object("Player", null, "Player").AddComponent<Collider>();
        BuildWindow();
    }

    /// <summary>The equipment window as the town holds it: three bag slots and the equipment base; the town's Start loads the inventory.</summary>
    void BuildWindow()
    {
        window = Scene.Object("equipWindow");
        Scene.Add<CharacterPanel>("CharacterPanel", window);
        inventory = Scene.Add<Inventory>("Inventory", window);
        GameObject bagBase = Scene.Object("InventoryBase", window), equipmentBase = Scene.Object("EquipmentBase", window);
        // Three GENERIC bag slots named Slot0 to Slot2; with only three, a fourth drop of a
        // different kind has no room, which the stacking test depends on.
        bag = Enumerable.Range(0, 3).Select(i => ItemsScene.NewSlot("Slot" + i, bagBase, ItemType.GENERIC)).ToArray();
        equipment = new[] { ItemType.SWORD, ItemType.CANNON, ItemType.ENGINE }.Select(t => ItemsScene.NewSlot(t.ToString(), equipmentBase, t)).ToArray();
        // The bag comes before the equipment, so drops fill bag[0] first and then bag[1], as the
        // walk-in test expects.
        inventory.allSlots = bag.Concat(equipment).ToArray();
        // The frame runs the Start methods of the new objects before LoadInventory puts any saved
        // items back, and that reload is how the restart test recovers its slots.
        Host.Frame();
        inventory.LoadInventory();
    }

    /// <summary>A drop with that Setting script, rolled by its Start.</summary>
    Item Drop(Type setting)
    {
        // The prefab is built under "Tests/" plus the setting's name; after instantiation, one
        // frame lets the Setting's Start roll equipNum and fill in the Item.
        GameObject drop = (GameObject)UnityEngine.Object.Instantiate(ItemsScene.DropPrefab("Tests/" + setting.Name, setting));
        Host.Frame();
        return drop.GetComponent<Item>();
    }

    /// <summary>A drop that is only an Item with the given values.</summary>
    Item Loose(string name, ItemType type, int maxSize = 1, int limitLevel = 1)
    {
        // No Setting script is attached, so nothing is rolled and only the values assigned here
        // are set.
        Item item = Scene.Add<Item>(name);
        (item.itemName, item.type, item.maxSize, item.limitLevel) = (name, type, maxSize, limitLevel);
        return item;
    }

    Item WalkInto(Item drop)
    {
        Scene.Send(drop.gameObject, "OnTriggerEnter", player);
        return drop;
    }

    /// <summary>
    /// Maps each quality key in the table's quality column to the expected Quality value and glow
    /// colour; the keys are used exactly as they appear in the data.
    /// </summary>
    static readonly Dictionary<string, (Quality, Color)> Qualities = new Dictionary<string, (Quality, Color)>
    {
        { "일반", (Quality.NORMAL, Color.white) }, { "고급", (Quality.RARE, Color.green) },
        { "희귀", (Quality.EPIC, Color.magenta) }, { "전설", (Quality.REGEND, Color.yellow) },
    };

    static void AssertFilledFrom(EquipmentData.Item row, Item item, ItemType type)
    {
        // Packs both sides into tuples, so a single failure shows every mismatched value at once.
        Assert.Equal((row.itemNameEng, row.qualityEng, row.limitLevel, row.minAttack, row.maxAttack, row.healthUp, row.attackUp, row.defenceUp),
            (item.itemName, item.qualityName, item.limitLevel, item.minAttack, item.maxAttack, item.healthUp, item.attackUp, item.defenceUp));
        Assert.Equal((type, Qualities[row.quality].Item1), (item.type, item.quality));
        // The glow is the startColor of the drop's child ParticleSystem.
        Assert.Equal(Qualities[row.quality].Item2, item.GetComponentInChildren<ParticleSystem>().startColor);
        // normal keeps the whole resource path, while the sprites are named after its last
        // segment: a path ending in "axe" gives a sprite named "axe".
        Assert.Equal((row.normalImage, row.normalImage.Split('/').Last(), row.highlightImage.Split('/').Last()),
            (item.normal, item.spriteNeutral.name, item.spriteHighlighted.name));
    }

    [Fact]
    public void AnEquipmentDropRollsARowOfItsTableForTheBandAndTintsItsGlow()
    {
        Item item = Drop(typeof(AxeSetting));

        AxeSetting axe = item.GetComponent<AxeSetting>();
        // With the band at 1–2, the axe's roll falls within rows 0 to 3.
        Assert.InRange(axe.equipNum, 0, 3);
        AssertFilledFrom(World.Data.Axes[axe.equipNum], item, ItemType.AXE);
    }

    [Fact]
    public void TheTutorialWeaponAndCannonFillTheirsFromTheFirstRows()
    {
        Item sword = Drop(typeof(TutorialWeapon)), cannon = Drop(typeof(TutorialCannon));

        // The tutorial weapon rolls among sword rows 0–1, and the tutorial cannon among cannon
        // rows 0–5.
        Assert.InRange(sword.GetComponent<TutorialWeapon>().equipNum, 0, 1);
        AssertFilledFrom(World.Data.Swords[sword.GetComponent<TutorialWeapon>().equipNum], sword, ItemType.SWORD);
        Assert.InRange(cannon.GetComponent<TutorialCannon>().equipNum, 0, 5);
        AssertFilledFrom(World.Data.Cannons[cannon.GetComponent<TutorialCannon>().equipNum], cannon, ItemType.CANNON);
    }

    [Fact]
    public void TheLastLevelBandRollsRowsUpToTheEndOfEachTable()
    {
        // 42–45 is the highest band, so the rolls reach the blocks that end each table.
        generator.monsterLowLevel = 42;
        generator.monsterHighLevel = 45;
        // The band's lowest row, and the first row of its quality-1 block, which ends the table.
        var tables = new (Type, List<EquipmentData.Item>, ItemType, int, int)[]
        {
            (typeof(SwordSetting), World.Data.Swords, ItemType.SWORD, 25, 101), (typeof(AxeSetting), World.Data.Axes, ItemType.AXE, 25, 101),
            (typeof(MaceSetting), World.Data.Maces, ItemType.MACE, 25, 101), (typeof(CannonSetting), World.Data.Cannons, ItemType.CANNON, 48, 194),
            (typeof(EngineSetting), World.Data.Engines, ItemType.ENGINE, 10, 34), (typeof(GearSetting), World.Data.Gears, ItemType.GEAR, 10, 22),
            (typeof(SylinderSetting), World.Data.Sylinder, ItemType.SYLINDER, 10, 22),
        };
        foreach (var (setting, table, type, lowest, lastBlock) in tables)
        {
            // Rolls until one lands in the last rows (a quality-1 roll, 5 to 16 in 101).
            for (int highest = 0, roll = 0; highest < lastBlock; roll++)
            {
                // The 500-roll cap turns a band that never reaches its last block into a failed
                // assert instead of an endless loop.
                Assert.True(roll < 500, setting.Name + " never rolled its last rows");
                Item item = Drop(setting);
                // equipNum is read by reflection because the setting type changes from row to row;
                // the component is matched by its exact type.
                int row = (int)setting.GetField("equipNum").GetValue(item.GetComponentsInChildren<MonoBehaviour>().First(c => c.GetType() == setting));
                // Every roll must land between the band's lowest row and the last index of the
                // table.
                Assert.InRange(row, lowest, table.Count - 1);
                AssertFilledFrom(table[row], item, type);
                // The loop ends once the highest row seen reaches lastBlock, for swords once any
                // row of 101 or more comes up.
                highest = Math.Max(highest, row);
                // The drop is destroyed so that rolls do not pile up in the scene.
                UnityEngine.Object.Destroy(item.gameObject);
            }
        }
    }

    [Fact]
    public void WalkingIntoADropPutsItIntoTheFirstFreeSlot()
    {
        Item axe = WalkInto(Drop(typeof(AxeSetting))), engine = WalkInto(Drop(typeof(EngineSetting)));

        // A drop that is picked up is deactivated rather than destroyed.
        Assert.Equal((axe, engine), (bag[0].CurrentItem, bag[1].CurrentItem));
        Assert.Equal((false, false), (axe.gameObject.activeSelf, engine.gameObject.activeSelf));
        // EmptySlots is 1 with two of the three bag slots used, so the empty equipment slots are
        // not counted; the slot's image and its highlighted sprite take the item's two sprites.
        Assert.Equal((1, "axe", "axe_h"), (inventory.EmptySlots, bag[0].GetComponent<Image>().sprite.name, bag[0].GetComponent<Button>().spriteState.highlightedSprite.name));
    }

    [Fact]
    public void AStackHoldsNoMoreThanMaxSizeAndAFullInventoryLeavesTheDropLying()
    {
        // Three kits with maxSize 2: the first two stack in bag[0], and the third starts bag[1].
        Item[] kits = Enumerable.Range(0, 3).Select(i => WalkInto(Loose("kit", ItemType.ENGINE, maxSize: 2))).ToArray();
        Item gear = WalkInto(Loose("gear", ItemType.GEAR));

        // The stack text shows the count "2" for a full stack and stays empty for a single item.
        Assert.Equal((2, 1, "2", string.Empty), (bag[0].Items.Count, bag[1].Items.Count, bag[0].stackText.text, bag[1].stackText.text));
        Assert.Equal((gear, 0), (bag[2].CurrentItem, inventory.EmptySlots));

        // The bag is full and a gear with maxSize 1 finds no stack with room, so it stays active
        // and lies on the ground.
        Item left = WalkInto(Loose("gear", ItemType.GEAR));
        Item kit = WalkInto(Loose("kit", ItemType.ENGINE, maxSize: 2));

        // A kit still fits, because the stack in bag[1] has room for one more, which brings it to
        // 2.
        Assert.True(left.gameObject.activeSelf);
        Assert.DoesNotContain(left, inventory.allSlots.SelectMany(s => s.Items));
        Assert.Equal((2, kit, 0), (bag[1].Items.Count, bag[1].CurrentItem, inventory.EmptySlots));
    }

    [Fact]
    public void EquippingChangesTheBonusesAndTheBattleTotals()
    {
        // These base totals set the amounts that the equipment bonuses are checked against.
        p.totalHealth = 200;
        p.totalDefence = 50;
        Item axe = WalkInto(Drop(typeof(AxeSetting))), cannon = WalkInto(Drop(typeof(CannonSetting)));
        // The engine gets 20 health and 10 defence bonuses; its selectItem is set by hand because
        // a Loose item has none.
        Item engine = WalkInto(Loose("engine", ItemType.ENGINE));
        (engine.healthUp, engine.defenceUp, engine.selectItem) = (20, 10, "engine");
        CharacterPanel panel = CharacterPanel.Instance;

        // Each bag slot is swapped into the equipment slot with the same index: axe into the sword
        // slot, cannon into the cannon slot, engine into the engine slot.
        Slot.SwapItems(bag[0], equipment[0]);
        Slot.SwapItems(bag[1], equipment[1]);
        Slot.SwapItems(bag[2], equipment[2]);

        Assert.Equal((axe, cannon, engine, 3), (equipment[0].CurrentItem, equipment[1].CurrentItem, equipment[2].CurrentItem, inventory.EmptySlots));
        Assert.Equal((axe.minAttack, axe.maxAttack, cannon.minAttack, cannon.maxAttack), (panel.OptionMinAttack, panel.OptionMaxAttack, panel.OptionLongMinAttack, panel.OptionLongMaxAttack));
        // optionHealth takes the 20 from the engine as it is, while defence goes from 50 to 55,
        // that is 50 plus (int)(50 × 10 × 0.01), the same percentage form the final health check
        // uses.
        Assert.Equal((20, 55), (panel.optionHealth, panel.currentDefence));
        Assert.Equal((axe.selectItem, cannon.selectItem), (p.meleeName, p.cannonName));

        // The engine moves back into the now empty bag[0] and the axe into bag[1].
        Slot.SwapItems(equipment[2], bag[0]);
        Slot.SwapItems(equipment[0], bag[1]);

        Assert.Equal((engine, axe, 1), (bag[0].CurrentItem, bag[1].CurrentItem, inventory.EmptySlots));
        // With nothing equipped, the bonuses return to 0, defence returns to its base of 50 and
        // the melee name becomes "none".
        Assert.Equal((0, 50, 0, "none"), (panel.optionHealth, panel.currentDefence, panel.OptionMinAttack, p.meleeName));
        // A swap into an empty bag slot moves the item and leaves the count of empty slots
        // unchanged.
        Slot.SwapItems(bag[1], bag[2]);
        Assert.Equal((axe, 1), (bag[2].CurrentItem, inventory.EmptySlots));

        // The town's Start loads the saved equipment into its window (this one) and sets the battle totals.
        Slot.SwapItems(bag[0], equipment[2]);
        // The inventory is saved before DataManager.Save so that the town built next finds the
        // engine among the saved equipment.
        inventory.SaveInventory();
        DataManager.Save();
        TownScene.Build();
        Inventory.Instance.allSlots = inventory.allSlots;
        Scene.Run(2f);
        // For a total of 200, the expected maximum is 200 + (int)(200 × 20 × 0.01) = 240.
        Assert.Equal(p.totalHealth + (int)(p.totalHealth * 20 * 0.01f), p.currentMaxHealth);
    }

    [Fact]
    public void ASwapIsRefusedForTheWrongTypeATooHighLevelOrAnotherKindOfStack()
    {
        Item engine = WalkInto(Loose("engine", ItemType.ENGINE)), gear = WalkInto(Loose("gear", ItemType.GEAR));
        Item heavy = WalkInto(Loose("heavy engine", ItemType.ENGINE, limitLevel: 5));

        Slot.SwapItems(bag[0], equipment[0]);   // an engine is no weapon
        Slot.SwapItems(bag[2], equipment[2]);   // above the player's level
        Slot.SwapItems(bag[0], bag[1]);         // onto a gear
        Slot.SwapItems(bag[2], bag[0]);         // onto an engine of another level (the level check refuses first)
        // At level 5 the level check passes, so the next swap can only be refused because the two
        // engine stacks differ.
        p.playerLevel = 5;
        Slot.SwapItems(bag[2], bag[0]);         // onto an engine of another level

        // None of the five swaps above moved anything.
        Assert.Equal((engine, gear, heavy), (bag[0].CurrentItem, bag[1].CurrentItem, bag[2].CurrentItem));
        Assert.True(equipment.All(s => s.IsEmpty));
        Item axe = Loose("axe", ItemType.AXE, limitLevel: 6);
        // The axe is put straight into bag[0], without walking into it.
        bag[0].ClearSlot();
        bag[0].AddItem(axe);
        Slot.SwapItems(bag[0], equipment[0]);   // above the player's level
        Assert.True(equipment[0].IsEmpty);
        p.playerLevel = 6;
        Slot.SwapItems(bag[0], equipment[0]);   // an axe fits the weapon slot
        Assert.Equal((axe, true), (equipment[0].CurrentItem, bag[0].IsEmpty));
        // The swap would put the gear into the weapon slot, so both items stay where they are.
        Slot.SwapItems(equipment[0], bag[1]);   // the weapon onto a gear
        Assert.Equal((axe, gear), (equipment[0].CurrentItem, bag[1].CurrentItem));
    }

    [Fact]
    public void TheSlotsAndTheEquippedNamesComeBackAfterARestart()
    {
        Item axe = WalkInto(Drop(typeof(AxeSetting))), cannon = WalkInto(Drop(typeof(CannonSetting))), gear = WalkInto(Drop(typeof(GearSetting)));
        Slot.SwapItems(bag[0], equipment[0]);
        Slot.SwapItems(bag[1], equipment[1]);
        DataManager.Save();
        inventory.SaveInventory();
        // The values are taken before the window is destroyed, so they can be compared with the
        // reloaded items.
        object[][] saved = new[] { axe, cannon, gear }.Select(Values).ToArray();

        // The window is destroyed, the player data is cleared and then loaded back, so everything
        // checked afterwards comes from what was saved.
        UnityEngine.Object.Destroy(window);
        Host.Frame();
        World.ClearPlayerData();
        DataManager.Load();
        Assert.Equal((axe.selectItem, cannon.selectItem), (p.meleeName, p.cannonName));
        BuildWindow();

        // The gear had gone into bag[2] when it was picked up, and the other two came back in
        // their equipment slots.
        Item[] back = { equipment[0].CurrentItem, equipment[1].CurrentItem, bag[2].CurrentItem };
        for (int i = 0; i < 3; i++)
            Assert.Equal(saved[i], Values(back[i]));
        // Only bag[0] and bag[1] are empty after the reload, so EmptySlots is 2.
        Assert.Equal((gear.normal.Split('/').Last(), 2), (back[2].spriteNeutral.name, inventory.EmptySlots));
        Assert.Equal((axe.minAttack, cannon.maxAttack), (CharacterPanel.Instance.OptionMinAttack, CharacterPanel.Instance.OptionLongMaxAttack));
    }

    // The item's values (an unset text reads back empty).
    static object[] Values(Item item)
    {
        // Every public field of Item except the sprites; a null becomes "", so an unset string
        // compares equal to the empty text it reads back as after loading.
        return typeof(Item).GetFields().Where(f => f.FieldType != typeof(Sprite)).Select(f => f.GetValue(item) ?? "").ToArray();
    }
}

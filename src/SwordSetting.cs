/*
 * Builds one dropped weapon from a single row of the Swords table. Awake runs first and copies the
 * generator's monster level pair. Start then rolls a tier in SelectQuality and turns the level
 * pair and the tier into a row index in SwordSet through IndexSet. Last, it copies that row's
 * values onto item. equipNum is the state they all share: each read of Swords in Start and in the
 * three MultiLanguage methods uses it, so it must be chosen first. The row's own quality text, not
 * the rolled tier, decides item.quality and the glow colour.
 */
using UnityEngine;

/// <summary>
/// Turns a dropped weapon into one random entry of DataManager.Instance.eData.Swords that suits the
/// dungeon's monster level range. It fills the Item's stats, sprites, localized texts, type and
/// quality, and colours the glow particles by quality.
/// </summary>
public class SwordSetting : MonoBehaviour {

    /// <summary>
    /// Awake overwrites both level fields with the generator's values, so anything set in the
    /// Inspector is lost before Start. SwordSet then compares them only as exact pairs, such as 2
    /// and 4, never as ranges.
    /// </summary>
    public int lowLevel;
    public int highLevel;
    /// <summary>
    /// Start writes this system's start colour when the row's quality text matches one of the four
    /// known values, so it must be assigned whenever such a row can be picked.
    /// </summary>
    public ParticleSystem pSystem;
    /// <summary>
    /// Only Awake uses this, to read the monster level pair.
    /// </summary>
    DungonMonsterGenerator dGenerrator;
    /// <summary>
    /// Start writes every copied value into this Item. It must be assigned in the Inspector before
    /// Start runs, or the first write throws a NullReferenceException.
    /// </summary>
    public Item item;
    /// <summary>
    /// The tier, from 1 to 4, written by SelectQuality. Only SwordSet reads it, to pick an index
    /// range. It never sets item.quality itself, which comes from the chosen row's text.
    /// </summary>
    public int qualityNum;
    /// <summary>
    /// Row index into Swords, written by SwordSet and read by Start and the three MultiLanguage
    /// methods. For a level pair that SwordSet does not list, it keeps whatever value it had
    /// before.
    /// </summary>
    public int equipNum;
    // Use this for initialization
    void Awake () {
        // The generator is looked up by its exact object name, so it must be in the scene under
        // that name before this drop wakes. Its level pair is copied here so that SwordSet in
        // Start can read it; Unity runs every Awake before any Start.
        dGenerrator = GameObject.Find("DungoenMonsterGenerator").GetComponent<DungonMonsterGenerator>();
        lowLevel = dGenerrator.monsterLowLevel;
        highLevel = dGenerrator.monsterHighLevel;

    }

    void Start() {
        // The order matters: SwordSet reads qualityNum, and every line below indexes Swords by
        // equipNum, so both must be set before any data is copied.
        SelectQuality(); SwordSet();
        // The raw resource path strings are stored on item next to the sprites loaded from those
        // same paths further down.
        item.normal = DataManager.Instance.eData.Swords[equipNum].normalImage;
        item.highlight = DataManager.Instance.eData.Swords[equipNum].highlightImage;
        // Both display names follow the system language, and each is fetched from the row picked
        // just above.
        item.itemName = MultiLanguageItemName();
        item.qualityName = MultiLanguageQualityName();
        item.selectItem = DataManager.Instance.eData.Swords[equipNum].selectItem;
        // Unlike the two name methods, this one returns nothing and writes the five option texts
        // straight into item.
        MultiLanguageOptions();
        // From here on, each Item field takes the row's value as it is, with no scaling or
        // conversion, so balance changes belong in the table data.
        item.limitLevel = DataManager.Instance.eData.Swords[equipNum].limitLevel;
        item.price = DataManager.Instance.eData.Swords[equipNum].price;
        item.minAttack = DataManager.Instance.eData.Swords[equipNum].minAttack;
        item.maxAttack = DataManager.Instance.eData.Swords[equipNum].maxAttack;
        item.meanAttack = DataManager.Instance.eData.Swords[equipNum].meanAttack;
        item.healthUp = DataManager.Instance.eData.Swords[equipNum].healthUp;
        item.staminaUp = DataManager.Instance.eData.Swords[equipNum].staminaUp;
        item.attackUp = DataManager.Instance.eData.Swords[equipNum].attackUp;
        item.defenceUp = DataManager.Instance.eData.Swords[equipNum].defenceUp;
        item.comboUp = DataManager.Instance.eData.Swords[equipNum].comboUp;
        item.isSkill = DataManager.Instance.eData.Swords[equipNum].isSkill;
        item.criticalUp = DataManager.Instance.eData.Swords[equipNum].criticalUp;
        item.sturnUp = DataManager.Instance.eData.Swords[equipNum].sturnUp;
        item.boomAttackUp = DataManager.Instance.eData.Swords[equipNum].boomAttackUp;
        item.maxBulletUp = DataManager.Instance.eData.Swords[equipNum].maxBulletUp;
        item.maxBoomUp = DataManager.Instance.eData.Swords[equipNum].maxBoomUp;
        item.speedUp = DataManager.Instance.eData.Swords[equipNum].speedUp;
        item.longAttackSpeedUp = DataManager.Instance.eData.Swords[equipNum].longAttackSpeedUp;
        item.hillKitUp = DataManager.Instance.eData.Swords[equipNum].hillKitUp;
        item.maxSize = DataManager.Instance.eData.Swords[equipNum].maxSize;

        //# Image Set
        item.spriteNeutral = Resources.Load(DataManager.Instance.eData.Swords[equipNum].normalImage, typeof(Sprite)) as Sprite;
        // Resources.Load searches only under Resources folders, and the path carries no file
        // extension. If nothing of type Sprite is found at that path, the as-cast leaves the field
        // null. The line above does the same for the neutral sprite.
        item.spriteHighlighted = Resources.Load(DataManager.Instance.eData.Swords[equipNum].highlightImage, typeof(Sprite)) as Sprite;
        item.normal = DataManager.Instance.eData.Swords[equipNum].normalImage;
        item.highlight = DataManager.Instance.eData.Swords[equipNum].highlightImage;

        //# Type
        if (DataManager.Instance.eData.Swords[equipNum].itemID == "sword")
        {
            // The type checks are separate ifs using exact, case-sensitive string equality, and at
            // most one of them can match. If itemID is none of the seven strings tested here,
            // item.type keeps whatever value it already had.
            item.type = Item.ItemType.SWORD;
        }
        if (DataManager.Instance.eData.Swords[equipNum].itemID == "axe") {
            item.type = Item.ItemType.AXE;
        }
        if (DataManager.Instance.eData.Swords[equipNum].itemID == "mace")
        {
            item.type = Item.ItemType.MACE;
        }
        if (DataManager.Instance.eData.Swords[equipNum].itemID == "connon") {
            // The row's itemID must carry exactly the spelling tested here for the item to become
            // CANNON.
            item.type = Item.ItemType.CANNON;
        }
        if (DataManager.Instance.eData.Swords[equipNum].itemID == "engine")
        {
            item.type = Item.ItemType.ENGINE;
        }
        if (DataManager.Instance.eData.Swords[equipNum].itemID == "gear")
        {
            item.type = Item.ItemType.GEAR;
        }
        if (DataManager.Instance.eData.Swords[equipNum].itemID == "sylinder") {
            item.type = Item.ItemType.SYLINDER;
        }

        //# Quality
        if (DataManager.Instance.eData.Swords[equipNum].quality == "일반") {
            // These checks always read the row's quality column, which MultiLanguageQualityName
            // returns only under Korean. So the tier and the glow colour come out the same in
            // every system language. A text that matches none of the four leaves both item.quality
            // and the start colour unchanged.
            item.quality = Item.Quality.NORMAL;
            pSystem.startColor = Color.white;
        }
        if (DataManager.Instance.eData.Swords[equipNum].quality == "고급")
        {
            item.quality = Item.Quality.RARE;
            pSystem.startColor = Color.green;
        }
        if (DataManager.Instance.eData.Swords[equipNum].quality == "희귀")
        {
            item.quality = Item.Quality.EPIC;
            pSystem.startColor = Color.magenta;
        }
        if (DataManager.Instance.eData.Swords[equipNum].quality == "전설") {
            item.quality = Item.Quality.REGEND;
            // The glow colours climb with the tiers: white, green, magenta, then yellow for
            // REGEND.
            pSystem.startColor = Color.yellow;
        }
    
	}

    /// <summary>
    /// Rolls a quality tier from 1 to 4. Random.Range with ints excludes the upper bound, so qualityRandom is
    /// 0 to 100, which is 101 equally likely values. Tier 1 covers 0 to 15 (16 of 101, about 16%),
    /// tier 2 covers 16 to 40 (25, about 25%), tier 3 covers 41 to 70 (30, about 30%) and tier 4
    /// covers 71 to 100 (30, about 30%). The bands leave no gaps, so qualityNum is always assigned.
    /// </summary>
    void SelectQuality()
    {
        int qualityRandom = Random.Range(0, 101);
        // The ifs are not chained with else, but the bands do not overlap, so exactly one
        // assignment runs. For example, a roll of 40 fails the first test, passes the 16 to 40
        // band and gives tier 2. A roll of 71 gives tier 4.
        if (qualityRandom < 16) {
            qualityNum = 1;
        }
        if (qualityRandom >= 16 && qualityRandom < 41)
        {
            qualityNum = 2;
        }
        if (qualityRandom >= 41 && qualityRandom < 71)
        {
            qualityNum = 3;
        }
        if (qualityRandom >= 71 && qualityRandom < 101)
        {
            qualityNum = 4;
        }
    }

    /// <summary>
    /// Maps the dungeon's (lowLevel, highLevel) pair and the rolled tier to an inclusive index
    /// range in Swords, then picks one index at random. Only the exact pairs listed here are
    /// handled. For any other pair, equipNum keeps its current value: the Inspector value, or 0 by
    /// default. Every index used here must exist in Swords, or the reads in Start go out of range.
    /// </summary>
    void SwordSet()
    {
        // For this pair, tier 4 draws from 0 to 3, while tiers 1 to 3 draw only from 2 to 3.
        if (lowLevel == 1 && highLevel == 2)
        {
            // For this pair a tier 4 roll can land on row 0, 1, 2 or 3, each with a 1 in 4 chance.
            // Lower tiers can land only on rows 2 or 3.
            if (qualityNum == 4)
            {
                equipNum = IndexSet(0, 3);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(2, 3);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(2, 3);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(2, 3);
            }
        }

        // From this pair through the 8 and 10 pair, the tier makes no difference because all four
        // branches share one range. For example, 2 and 4 always gives row 4, 5 or 6.
        if (lowLevel == 2 && highLevel == 4)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(4, 6);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(4, 6);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(4, 6);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(4, 6);
            }
        }

        // A one-row range such as IndexSet(7, 7) always returns 7, so this dungeon always drops
        // the same weapon.
        if (lowLevel == 4 && highLevel == 6)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(7, 7);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(7, 7);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(7, 7);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(7, 7);
            }
        }

        // Every tier draws row 8 or row 9 here, each with even odds.
        if (lowLevel == 6 && highLevel == 8)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(8, 9);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(8, 9);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(8, 9);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(8, 9);
            }
        }

        if (lowLevel == 8 && highLevel == 10)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(10, 10);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(10, 10);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(10, 10);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(10, 10);
            }
        }

        // From this pair upward, the lower tiers draw from separate parts of the table: roughly 37
        // and up for tiers 2 and 3, 66 and up for some tier 2 and 1 ranges, and 93 and up for tier
        // 1. Neighbouring level pairs share and overlap these ranges.
        if (lowLevel == 9 && highLevel == 11)
        {
            // Tiers 3 and 2 both give row 37, and tier 1 gives row 93. The 10 and 12 block below
            // is identical, so both dungeons drop from the same rows.
            if (qualityNum == 4)
            {
                equipNum = IndexSet(11, 13);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(37, 37);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(37, 37);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(93, 93);
            }
        }

        if (lowLevel == 10 && highLevel == 12)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(11, 13);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(37, 37);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(37, 37);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(93, 93);
            }
        }


        // Tier 4 narrows to row 13 alone, the top of the 11 to 13 range used by the two pairs
        // before it. Tiers 3 and 2 widen to rows 37 and 38.
        if (lowLevel == 11 && highLevel == 13)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(13, 13);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(37, 38);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(37, 38);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(93, 93);
            }
        }

        // Here tiers 3 and 2 drop row 37 and keep only row 38. Tier 4 draws row 12 or 13.
        if (lowLevel == 12 && highLevel == 14)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(12, 13);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(38, 38);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(38, 38);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(93, 93);
            }
        }


        // This is the first pair where tier 2 moves into the 66 rows, while tier 1 still gives row
        // 93.
        if (lowLevel == 13 && highLevel == 15)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(14, 14);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(39, 39);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(66, 66);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(93, 93);
            }
        }

        // Tiers 2 and 1 both give row 66 here, so nearly half of all rolls, 41 of the 101 possible
        // values, end on that single row.
        if (lowLevel == 15 && highLevel == 17)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(14, 15);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(39, 40);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(66, 66);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(66, 66);
            }
        }


        // Tier 1 moves up to row 94 and stays there through the 21 and 23 pair. Tiers 3 and 2
        // share rows 40 to 42.
        if (lowLevel == 17 && highLevel == 19)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(15, 16);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(40, 42);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(40, 42);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(94, 94);
            }
        }
        // Tier 4 drops to the single row 16. Tiers 3 and 2 move to rows 42 and 43.
        if (lowLevel == 19 && highLevel == 21)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(16, 16);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(42, 43);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(42, 43);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(94, 94);
            }
        }

        // Tiers 3 and 2 split apart again here: rows 44 and 45 for tier 3, and rows 67 and 68 for
        // tier 2.
        if (lowLevel == 21 && highLevel == 23)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(17, 17);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(44, 45);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(67, 68);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(94, 94);
            }
        }


        // Tier 1 moves to row 95. The 24 and 26 block below is identical, so both pairs drop from
        // the same rows.
        if (lowLevel == 23 && highLevel == 25)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(18, 18);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(46, 46);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(68, 69);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(95, 95);
            }
        }

        if (lowLevel == 24 && highLevel == 26)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(18, 18);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(46, 46);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(68, 69);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(95, 95);
            }
        }

        // Every tier has a two-row range here. For example, with tier 1, IndexSet(95, 96) returns
        // 95 or 96 at even odds.
        if (lowLevel == 25 && highLevel == 27)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(19, 20);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(47, 48);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(69, 70);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(95, 96);
            }
        }


        // This block differs from the one above only in tier 2, which is fixed at row 70.
        if (lowLevel == 26 && highLevel == 28)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(19, 20);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(47, 48);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(70, 70);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(95, 96);
            }
        }

        // Every tier is reduced to a single row, so this dungeon has exactly four possible drops:
        // 20, 48, 70 and 96.
        if (lowLevel == 27 && highLevel == 29)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(20, 20);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(48, 48);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(70, 70);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(96, 96);
            }
        }

        // Tier 3 moves to row 49 and tier 2 to row 71. Tier 1 stays on row 96.
        if (lowLevel == 28 && highLevel == 30)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(20, 20);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(49, 49);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(71, 71);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(96, 96);
            }
        }


        // Tier 3 widens to three rows, 49 to 51, each with a 1 in 3 chance once tier 3 is rolled.
        // Tier 1 moves to row 97.
        if (lowLevel == 30 && highLevel == 32)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(21, 22);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(49, 51);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(71, 71);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(97, 97);
            }
        }

        // Tier 2 reaches rows 72 and 73, and tier 3 shifts to rows 50 to 52.
        if (lowLevel == 32 && highLevel == 34)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(21, 22);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(50, 52);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(72, 73);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(97, 97);
            }
        }

        // Every tier is again a single row: 22, 52, 74 and 98.
        if (lowLevel == 34 && highLevel == 36)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(22, 22);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(52, 52);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(74, 74);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(98, 98);
            }
        }


        // Tier 4 reaches rows 23 and 24. Tier 1 moves to row 99.
        if (lowLevel == 36 && highLevel == 38)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(23, 24);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(53, 54);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(75, 76);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(99, 99);
            }
        }


        // Tier 2 widens to rows 76 to 78, and tier 1 first reaches row 100.
        if (lowLevel == 38 && highLevel == 40)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(24, 24);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(55, 55);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(76, 78);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(99, 100);
            }
        }

        // Tier 4 reaches its highest rows, 25 and 26. Tier 1 now draws row 100 or 101.
        if (lowLevel == 40 && highLevel == 42)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(25, 26);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(56, 56);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(77, 79);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(100, 101);
            }
        }

        // This block differs from the one above only in tier 2, which narrows to rows 78 and 79.
        if (lowLevel == 41 && highLevel == 43)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(25, 26);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(56, 56);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(78, 79);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(100, 101);
            }
        }

        // This is the only pair whose range spans three levels. It must match the generator's
        // values exactly to be picked.
        if (lowLevel == 42 && highLevel == 45)
        {
            // This pair reaches the highest rows in the method: up to 82 for tier 2 and 103 for
            // tier 1. Swords therefore needs at least 104 entries for every branch to stay in
            // range.
            if (qualityNum == 4)
            {
                equipNum = IndexSet(25, 26);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(56, 56);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(79, 82);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(101, 103);
            }
        }

    }

    /// <summary>
    /// Returns a random int from first to last, both included, because the int form of Random.Range
    /// excludes its maximum. For example, IndexSet(4, 6) returns 4, 5 or 6 with equal odds. first
    /// must not exceed last.
    /// </summary>
    int IndexSet(int first, int last)
    {
        return Random.Range(first, last + 1);
    }


    //# MultiLanguage ItemName
    public string MultiLanguageItemName()
    {
        // Any system language other than Korean or Japanese falls back to the English column.
        string lang = string.Empty;
        // equipNum must already hold the chosen row. Start calls this only after SwordSet, so the
        // name matches the stats copied from the same row.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            lang = DataManager.Instance.eData.Swords[equipNum].itemName;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            // The Japanese name comes from the column with the Jar suffix.
            lang = DataManager.Instance.eData.Swords[equipNum].itemNameJar;
        }
        else
        {
            lang = DataManager.Instance.eData.Swords[equipNum].itemNameEng;
        }
        return lang;
    }

    //# MultiLanguage QualityName
    public string MultiLanguageQualityName()
    {
        // In Korean this returns the same quality text that Start compares against to set
        // item.quality. Other languages use their own columns, which are never compared.
        string lang = string.Empty;
        // The returned text goes into item.qualityName for display only. item.quality is set
        // separately in Start by comparing the quality column.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            lang = DataManager.Instance.eData.Swords[equipNum].quality;

        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            lang = DataManager.Instance.eData.Swords[equipNum].qualityJar;
        }
        else
        {
            lang = DataManager.Instance.eData.Swords[equipNum].qualityEng;
        }
        return lang;
    }

    //# MultiLanguage Options
    public void MultiLanguageOptions()
    {
        // This follows the same three-way language split as the name methods. All five options
        // always come from a single language column set, so a row needs text in all three sets to
        // show correctly everywhere.
        if(Application.systemLanguage == SystemLanguage.Korean){
            item.optionA = DataManager.Instance.eData.Swords[equipNum].optionA;
            item.optionB = DataManager.Instance.eData.Swords[equipNum].optionB;
            item.optionC = DataManager.Instance.eData.Swords[equipNum].optionC;
            item.optionD = DataManager.Instance.eData.Swords[equipNum].optionD;
            item.optionE = DataManager.Instance.eData.Swords[equipNum].optionE;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            // The Japanese options use the columns with the Jar suffix, matching the name and
            // quality methods.
            item.optionA = DataManager.Instance.eData.Swords[equipNum].optionAJar;
            item.optionB = DataManager.Instance.eData.Swords[equipNum].optionBJar;
            item.optionC = DataManager.Instance.eData.Swords[equipNum].optionCJar;
            item.optionD = DataManager.Instance.eData.Swords[equipNum].optionDJar;
            item.optionE = DataManager.Instance.eData.Swords[equipNum].optionEJar;
        }
        else
        {
            // Any language other than Korean or Japanese falls through to these Eng columns, just
            // as the name methods do.
            item.optionA = DataManager.Instance.eData.Swords[equipNum].optionAEng;
            item.optionB = DataManager.Instance.eData.Swords[equipNum].optionBEng;
            item.optionC = DataManager.Instance.eData.Swords[equipNum].optionCEng;
            item.optionD = DataManager.Instance.eData.Swords[equipNum].optionDEng;
            item.optionE = DataManager.Instance.eData.Swords[equipNum].optionEEng;
        }
    }
}

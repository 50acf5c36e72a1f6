/*
 * Builds one random Sylinder equipment drop: a rolled quality tier and the dungeon's monster level
 * range choose an index into the Sylinder table, and that row's stats, sprites and localized text
 * are copied into the attached Item, with the particle colour set from the row's quality. Awake
 * must copy the level pair from the generator before Start runs; within Start, SelectQuality must
 * precede SylinderSet, which sets equipNum before any row is read. The tier only selects the index
 * range; the Item's quality enum and particle colour come from the chosen row itself.
 */
using UnityEngine;

public class SylinderSetting : MonoBehaviour
{
    /// <summary>
    /// Copied from the generator in Awake. Together with highLevel it must form one of the exact
    /// pairs listed in SylinderSet for an index to be drawn.
    /// </summary>
    public int lowLevel;
    public int highLevel;
    /// <summary>
    /// Its startColor is set at the end of Start from the chosen row's quality string.
    /// </summary>
    public ParticleSystem pSystem;
    /// <summary>
    /// Found by object name in Awake, and only its two level values are read from it.
    /// </summary>
    DungonMonsterGenerator dGenerrator;
    /// <summary>
    /// Receives the values copied from the chosen Sylinder row, including the localized name,
    /// quality name and option texts.
    /// </summary>
    public Item item;
    /// <summary>
    /// Tier from 1 to 4 rolled by SelectQuality; it decides which index range SylinderSet draws
    /// from.
    /// </summary>
    public int qualityNum;
    /// <summary>
    /// Index into DataManager.Instance.eData.Sylinder used by every row read in Start and in the
    /// MultiLanguage methods.
    /// </summary>
    public int equipNum;

    void Awake()
    {
        // GameObject.Find returns null when no object has this exact name, and the GetComponent
        // call would then throw. The level pair is copied as plain ints here, so later changes on
        // the generator do not affect this drop.
        dGenerrator = GameObject.Find("DungoenMonsterGenerator").GetComponent<DungonMonsterGenerator>();
        lowLevel = dGenerrator.monsterLowLevel;
        highLevel = dGenerrator.monsterHighLevel;
    }
    
	void Start ()
    {
        // The order matters: SylinderSet reads qualityNum, and every line after it reads the row
        // at the equipNum it sets.
        SelectQuality();
        SylinderSet();

        // These fields come straight from the chosen row. normal and highlight hold image paths
        // that are also loaded as sprites further down.
        item.normal = DataManager.Instance.eData.Sylinder[equipNum].normalImage;
        item.highlight = DataManager.Instance.eData.Sylinder[equipNum].highlightImage;
        // Name and quality text follow the system language. The quality enum set below, however,
        // is matched against the row's quality column, which is the column
        // MultiLanguageQualityName returns for Korean.
        item.itemName = MultiLanguageItemName();
        item.qualityName = MultiLanguageQualityName();
        item.selectItem = DataManager.Instance.eData.Sylinder[equipNum].selectItem;
        // This call writes the five option strings into item directly instead of returning a
        // value.
        MultiLanguageOptions();
        item.limitLevel = DataManager.Instance.eData.Sylinder[equipNum].limitLevel;
        item.price = DataManager.Instance.eData.Sylinder[equipNum].price;
        item.minAttack = DataManager.Instance.eData.Sylinder[equipNum].minAttack;
        item.maxAttack = DataManager.Instance.eData.Sylinder[equipNum].maxAttack;
        item.meanAttack = DataManager.Instance.eData.Sylinder[equipNum].meanAttack;
        item.healthUp = DataManager.Instance.eData.Sylinder[equipNum].healthUp;
        item.staminaUp = DataManager.Instance.eData.Sylinder[equipNum].staminaUp;
        item.attackUp = DataManager.Instance.eData.Sylinder[equipNum].attackUp;
        item.defenceUp = DataManager.Instance.eData.Sylinder[equipNum].defenceUp;
        item.comboUp = DataManager.Instance.eData.Sylinder[equipNum].comboUp;
        item.isSkill = DataManager.Instance.eData.Sylinder[equipNum].isSkill;
        item.criticalUp = DataManager.Instance.eData.Sylinder[equipNum].criticalUp;
        item.sturnUp = DataManager.Instance.eData.Sylinder[equipNum].sturnUp;
        item.boomAttackUp = DataManager.Instance.eData.Sylinder[equipNum].boomAttackUp;
        item.maxBulletUp = DataManager.Instance.eData.Sylinder[equipNum].maxBulletUp;
        item.maxBoomUp = DataManager.Instance.eData.Sylinder[equipNum].maxBoomUp;
        item.speedUp = DataManager.Instance.eData.Sylinder[equipNum].speedUp;
        item.longAttackSpeedUp = DataManager.Instance.eData.Sylinder[equipNum].longAttackSpeedUp;
        item.hillKitUp = DataManager.Instance.eData.Sylinder[equipNum].hillKitUp;
        item.maxSize = DataManager.Instance.eData.Sylinder[equipNum].maxSize;
        // Resources.Load returns null if no asset exists at the stored path. The as cast also
        // gives null if the asset is not a Sprite, and in either case the sprite field stays null.
        item.spriteNeutral = Resources.Load(DataManager.Instance.eData.Sylinder[equipNum].normalImage, typeof(Sprite)) as Sprite;
        item.spriteHighlighted = Resources.Load(DataManager.Instance.eData.Sylinder[equipNum].highlightImage, typeof(Sprite)) as Sprite;
        item.normal = DataManager.Instance.eData.Sylinder[equipNum].normalImage;
        item.highlight = DataManager.Instance.eData.Sylinder[equipNum].highlightImage;

        //장비 아이템 타입 분류
        if (DataManager.Instance.eData.Sylinder[equipNum].itemID == "sword")
        {
            item.type = ItemType.SWORD;           
        }
        // Each itemID test is a separate if rather than an else-if, and only an exact string match
        // sets the type. A row whose itemID matches none of the seven tests leaves item.type
        // unchanged.
        if (DataManager.Instance.eData.Sylinder[equipNum].itemID == "axe")
        {
            item.type = ItemType.AXE;           
        }
        if (DataManager.Instance.eData.Sylinder[equipNum].itemID == "mace")
        {
            item.type = ItemType.MACE;           
        }
        if (DataManager.Instance.eData.Sylinder[equipNum].itemID == "connon")
        {
            item.type = ItemType.CANNON;          
        }
        if (DataManager.Instance.eData.Sylinder[equipNum].itemID == "engine")
        {
            item.type = ItemType.ENGINE;           
        }
        if (DataManager.Instance.eData.Sylinder[equipNum].itemID == "gear")
        {
            item.type = ItemType.GEAR;           
        }
        if (DataManager.Instance.eData.Sylinder[equipNum].itemID == "sylinder")
        {
            item.type = ItemType.SYLINDER;           
        }
        //장비 아이템 퀄별 등급 색상
        if (DataManager.Instance.eData.Sylinder[equipNum].quality == "일반")
        {
            item.quality = Quality.NORMAL;
            // Tints the drop's particles to show its quality: white, green, magenta and yellow for
            // the four matched quality strings, in order.
            pSystem.startColor = Color.white;
        }
        // The quality strings are compared exactly. A row quality that matches none of the four
        // leaves both item.quality and the particle start colour as they were.
        if (DataManager.Instance.eData.Sylinder[equipNum].quality == "고급")
        {
            item.quality = Quality.RARE;
            pSystem.startColor = Color.green;
        }
        if (DataManager.Instance.eData.Sylinder[equipNum].quality == "희귀")
        {
            item.quality = Quality.EPIC;
            pSystem.startColor = Color.magenta;
        }
        if (DataManager.Instance.eData.Sylinder[equipNum].quality == "전설")
        {
            item.quality = Quality.REGEND;
            pSystem.startColor = Color.yellow;
        }
    }

    /// <summary>
    /// Rolls the tier that SylinderSet uses to pick an index range. Higher tiers are more likely.
    /// </summary>
    void SelectQuality()
    {
        // Integer Random.Range excludes its upper bound, so the roll is 0 to 100, giving 101
        // values. Tier 1 gets 0 to 15 (16 values), tier 2 gets 16 to 40 (25), tier 3 gets 41 to 70
        // (30) and tier 4 gets 71 to 100 (30). For example, a roll of 40 gives tier 2 and a roll
        // of 41 gives tier 3. The four ranges cover every possible roll, so qualityNum is always
        // set.
        int qualityRandom = Random.Range(0, 101);
        if(qualityRandom<16)
        {
            qualityNum = 1;
        }
        if(qualityRandom >= 16 && qualityRandom<41)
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
    /// Maps the exact (lowLevel, highLevel) pair plus qualityNum to an inclusive index range in the
    /// Sylinder table and draws equipNum from it. Pairs are matched exactly, so an unlisted pair
    /// such as 1 and 3 leaves equipNum at whatever value it already held. From the 6 to 8 pair
    /// onward, tiers 2 to 4 share one range and tier 1 draws from a separate range numbered 15 and
    /// up.
    /// </summary>
    void SylinderSet()
    {
        // Lowest pair: tier 4 always yields index 0, while tiers 1 to 3 draw index 1 or 2.
        if(lowLevel == 1 && highLevel == 2)
        {
            if(qualityNum == 4)
            {
                equipNum=IndexSet(0, 0);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(1, 2);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(1, 2);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(1, 2);
            }
        }
        if (lowLevel == 2 && highLevel == 4)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(0, 0);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(1, 2);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(1, 2);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(1, 2);
            }
        }
        // In this range tier 1 is pinned to index 15, tiers 3 and 4 give 2, and tier 2 gives 3.
        if (lowLevel == 4 && highLevel == 6)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(2, 2);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(2, 2);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(3, 3);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(15, 15);
            }
        }
        if (lowLevel == 6 && highLevel == 8)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(3, 3);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(3, 3);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(3, 3);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(15, 15);
            }
        }
        // Example: with levels 8 and 10 and a roll of 10 (tier 1), IndexSet(15, 16) returns 15 or
        // 16 with equal odds. Any higher tier returns 3 or 4.
        if (lowLevel == 8 && highLevel == 10)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(3, 4);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(3, 4);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(3, 4);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(15, 16);
            }
        }
        // Levels 9 to 11 overlap the neighbouring pairs but are matched only as this exact pair.
        // They give a fixed index 4, or 16 for tier 1.
        if (lowLevel == 9 && highLevel == 11)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(4, 4);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(4, 4);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(4, 4);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(16, 16);
            }
        }
        // The pairs 10 to 12 through 13 to 15 all map the same way: tiers 2 to 4 draw 4 or 5, and
        // tier 1 draws 16 or 17.
        if (lowLevel == 10 && highLevel == 12)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(4, 5);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(4, 5);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(4, 5);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(16, 17);
            }
        }
        if (lowLevel == 11 && highLevel == 13)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(4, 5);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(4, 5);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(4, 5);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(16, 17);
            }
        }
        if (lowLevel == 12 && highLevel == 14)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(4, 5);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(4, 5);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(4, 5);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(16, 17);
            }
        }
        if (lowLevel == 13 && highLevel == 15)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(4, 5);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(4, 5);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(4, 5);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(16, 17);
            }
        }
        // Here tiers 2 to 4 draw 5 or 6 and tier 1 draws 17 or 18. The next pair narrows the
        // higher tiers to index 6 alone.
        if (lowLevel == 15 && highLevel == 17)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(5, 6);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(5, 6);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(5, 6);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(17, 18);
            }
        }
        if (lowLevel == 17 && highLevel == 19)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(6, 6);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(6, 6);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(6, 6);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(17, 18);
            }
        }
        // The pairs 19 to 21, 21 to 23 and 23 to 25 share one mapping: 6 or 7 for tiers 2 to 4,
        // and 18 or 19 for tier 1.
        if (lowLevel == 19 && highLevel == 21)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(6, 7);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(6, 7);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(6, 7);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(18, 19);
            }
        }
        if (lowLevel == 21 && highLevel == 23)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(6, 7);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(6, 7);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(6, 7);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(18, 19);
            }
        }
        if (lowLevel == 23 && highLevel == 25)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(6, 7);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(6, 7);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(6, 7);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(18, 19);
            }
        }
        // The pairs 24 to 26 through 27 to 29 all draw 7 or 8 for tiers 2 to 4, and 19 or 20 for
        // tier 1.
        if (lowLevel == 24 && highLevel == 26)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(7, 8);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(7, 8);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(7, 8);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(19, 20);
            }
        }
        if (lowLevel == 25 && highLevel == 27)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(7, 8);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(7, 8);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(7, 8);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(19, 20);
            }
        }
        if (lowLevel == 26 && highLevel == 28)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(7, 8);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(7, 8);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(7, 8);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(19, 20);
            }
        }
        if (lowLevel == 27 && highLevel == 29)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(7, 8);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(7, 8);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(7, 8);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(19, 20);
            }
        }
        // Tiers 2 to 4 are pinned to index 8 here, while tier 1 still draws 19 or 20 like the
        // pairs just below.
        if (lowLevel == 28 && highLevel == 30)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(8, 8);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(8, 8);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(8, 8);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(19, 20);
            }
        }
        // The pairs 30 to 32, 32 to 34 and 34 to 36 draw 8 or 9 for tiers 2 to 4, and 20 or 21 for
        // tier 1.
        if (lowLevel == 30 && highLevel == 32)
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
                equipNum = IndexSet(20, 21);
            }
        }
        if (lowLevel == 32 && highLevel == 34)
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
                equipNum = IndexSet(20, 21);
            }
        }
        if (lowLevel == 34 && highLevel == 36)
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
                equipNum = IndexSet(20, 21);
            }
        }
        // The pairs 36 to 38 and 38 to 40 draw 9 or 10 for tiers 2 to 4, and 21 or 22 for tier 1.
        if (lowLevel == 36 && highLevel == 38)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(9, 10);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(9, 10);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(9, 10);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(21, 22);
            }
        }
        if (lowLevel == 38 && highLevel == 40)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(9, 10);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(9, 10);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(9, 10);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(21, 22);
            }
        }
        if (lowLevel == 40 && highLevel == 42)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(10, 11);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(10, 11);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(10, 11);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(22, 23);
            }
        }
        if (lowLevel == 41 && highLevel == 43)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(10, 11);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(10, 11);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(10, 11);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(22, 23);
            }
        }
        // The last pair spans three levels, 42 to 45, the widest gap of any pair. The highest
        // indices drawn anywhere are 11 for tiers 2 to 4 and 23 for tier 1, so reaching them needs
        // at least 24 rows in the Sylinder table.
        if (lowLevel == 42 && highLevel == 45)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(10, 11);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(10, 11);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(10, 11);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(22, 23);
            }
        }
    }

    /// <summary>
    /// Adds 1 to last because integer Random.Range excludes its maximum, which makes both bounds
    /// inclusive. IndexSet(4, 5) returns 4 or 5, and IndexSet(8, 8) always returns 8.
    /// </summary>
    int IndexSet(int first, int last)
    {
        return Random.Range(first, last + 1);
    }

    /// <summary>
    /// Returns the row's name column for the system language: itemName for Korean, itemNameJar for
    /// Japanese and itemNameEng for every other language.
    /// </summary>
    public string MultiLanguageItemName()
    {
        string itemNameSet = string.Empty;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            itemNameSet = DataManager.Instance.eData.Sylinder[equipNum].itemName;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            itemNameSet = DataManager.Instance.eData.Sylinder[equipNum].itemNameJar;
        }
        else
        {
            itemNameSet = DataManager.Instance.eData.Sylinder[equipNum].itemNameEng;
        }

        return itemNameSet;
    }

    /// <summary>
    /// For Korean this returns the same quality column that Start compares against the four quality
    /// strings. Other languages get qualityJar or qualityEng, which Start does not compare.
    /// </summary>
    public string MultiLanguageQualityName()
    {
        string qualityNameSet = string.Empty;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            qualityNameSet = DataManager.Instance.eData.Sylinder[equipNum].quality;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            qualityNameSet = DataManager.Instance.eData.Sylinder[equipNum].qualityJar;
        }
        else
        {
            qualityNameSet = DataManager.Instance.eData.Sylinder[equipNum].qualityEng;
        }

        return qualityNameSet;
    }

    /// <summary>
    /// Unlike the two name methods, this writes straight into item. It sets all five option fields
    /// from one language's columns, chosen by the same Korean, Japanese and default-English rule.
    /// </summary>
    public void MultiLanguageOptions()
    {
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            item.optionA = DataManager.Instance.eData.Sylinder[equipNum].optionA;
            item.optionB = DataManager.Instance.eData.Sylinder[equipNum].optionB;
            item.optionC = DataManager.Instance.eData.Sylinder[equipNum].optionC;
            item.optionD = DataManager.Instance.eData.Sylinder[equipNum].optionD;
            item.optionE = DataManager.Instance.eData.Sylinder[equipNum].optionE;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            item.optionA = DataManager.Instance.eData.Sylinder[equipNum].optionAJar;
            item.optionB = DataManager.Instance.eData.Sylinder[equipNum].optionBJar;
            item.optionC = DataManager.Instance.eData.Sylinder[equipNum].optionCJar;
            item.optionD = DataManager.Instance.eData.Sylinder[equipNum].optionDJar;
            item.optionE = DataManager.Instance.eData.Sylinder[equipNum].optionEJar;
        }
        else
        {
            item.optionA = DataManager.Instance.eData.Sylinder[equipNum].optionAEng;
            item.optionB = DataManager.Instance.eData.Sylinder[equipNum].optionBEng;
            item.optionC = DataManager.Instance.eData.Sylinder[equipNum].optionCEng;
            item.optionD = DataManager.Instance.eData.Sylinder[equipNum].optionDEng;
            item.optionE = DataManager.Instance.eData.Sylinder[equipNum].optionEEng;
        }
    }
}

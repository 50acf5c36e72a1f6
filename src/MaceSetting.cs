/*
 * Rolls a random entry from DataManager.Instance.eData.Maces when the object spawns and copies
 * that entry's data into the item it carries. Awake reads the monster level band from the dungeon
 * generator object. Start then rolls a quality tier and uses the band and tier to pick a row
 * index. It fills item from that row, including localized texts, sprites, type and quality, and
 * tints the particle system to match the quality. Every lookup reuses the index stored in
 * equipNum, so SelectQuality must run before MaceSet, and MaceSet must run before any copying.
 */
using Stores;
using UnityEngine;
using UnityEngine.UI;

public class MaceSetting : MonoBehaviour {

    /// <summary>
    /// Lower bound of the monster level band, overwritten from the generator in Awake. Together
    /// with highLevel it selects a block in MaceSet, which only recognizes specific exact pairs
    /// such as 1 and 2 or 42 and 45.
    /// </summary>
    public int lowLevel = 0;
    public int highLevel = 0;

    /// <summary>
    /// Only its start color is touched. Start sets it from the row's quality string, and if no
    /// quality string matches, the color is left as configured.
    /// </summary>
    public ParticleSystem pSystem;

    /// <summary>
    /// Resolved by GameObject name in Awake. If no object in the scene has that exact name, Find
    /// returns null and the GetComponent call throws.
    /// </summary>
    DungonMonsterGenerator dGenerrator;

    /// <summary>
    /// Receives every value copied in Start. It must be assigned before Start runs, because each
    /// copy writes straight into it.
    /// </summary>
    public Item item;

    /// <summary>
    /// Quality tier from 1 to 4 set by SelectQuality, where 4 is the branch that reads the lowest
    /// row indices in most bands. MaceSet only reads it.
    /// </summary>
    public int qualityNum;
    /// <summary>
    /// Row index into the Maces table chosen by MaceSet. If the level band matches no block, it
    /// keeps its serialized value, which is 0 unless changed in the inspector.
    /// </summary>
    public int equipNum;


    /// <summary>
    /// Runs before Start, so both level fields already hold the generator's values when MaceSet
    /// reads them.
    /// </summary>
    void Awake()
    {
       dGenerrator = GameObject.Find("DungoenMonsterGenerator").GetComponent<DungonMonsterGenerator>();
       lowLevel = dGenerrator.monsterLowLevel;
       highLevel = dGenerrator.monsterHighLevel;
    }

    /// <summary>
    /// Order matters here: the tier is rolled, then the row is chosen, and only then are fields
    /// copied. Any copy placed before MaceSet would read the row of the stale equipNum.
    /// </summary>
    void Start()
    {
        SelectQuality();
        MaceSet();

        // An equipNum outside the Maces table makes this and every later indexed read throw.
        item.normal = DataManager.Instance.eData.Maces[equipNum].normalImage;
        item.highlight = DataManager.Instance.eData.Maces[equipNum].highlightImage;
        item.itemName = MultiLanguageItemName();
        item.qualityName = MultiLanguageQualityName();

        item.selectItem = DataManager.Instance.eData.Maces[equipNum].selectItem;
        // Writes the five option strings directly into item rather than returning them.
        MultiLanguageOptions();

        item.limitLevel = DataManager.Instance.eData.Maces[equipNum].limitLevel;

        item.price = DataManager.Instance.eData.Maces[equipNum].price;
        item.minAttack = DataManager.Instance.eData.Maces[equipNum].minAttack;
        item.maxAttack = DataManager.Instance.eData.Maces[equipNum].maxAttack;
        item.meanAttack = DataManager.Instance.eData.Maces[equipNum].meanAttack;
        item.healthUp = DataManager.Instance.eData.Maces[equipNum].healthUp;
        item.staminaUp = DataManager.Instance.eData.Maces[equipNum].staminaUp;
        item.attackUp = DataManager.Instance.eData.Maces[equipNum].attackUp;
        item.defenceUp = DataManager.Instance.eData.Maces[equipNum].defenceUp;
        item.comboUp = DataManager.Instance.eData.Maces[equipNum].comboUp;
        item.isSkill = DataManager.Instance.eData.Maces[equipNum].isSkill;
        item.criticalUp = DataManager.Instance.eData.Maces[equipNum].criticalUp;
        item.sturnUp = DataManager.Instance.eData.Maces[equipNum].sturnUp;
        item.boomAttackUp = DataManager.Instance.eData.Maces[equipNum].boomAttackUp;
        item.maxBulletUp = DataManager.Instance.eData.Maces[equipNum].maxBulletUp;
        item.maxBoomUp = DataManager.Instance.eData.Maces[equipNum].maxBoomUp;
        item.speedUp = DataManager.Instance.eData.Maces[equipNum].speedUp;
        item.longAttackSpeedUp = DataManager.Instance.eData.Maces[equipNum].longAttackSpeedUp;
        item.hillKitUp = DataManager.Instance.eData.Maces[equipNum].hillKitUp;
        item.maxSize = DataManager.Instance.eData.Maces[equipNum].maxSize;



        // Paths are relative to a Resources folder. The as-cast yields null when the asset is
        // missing or is not a Sprite, so the item then has no sprite rather than failing here.
        item.spriteNeutral = Resources.Load(DataManager.Instance.eData.Maces[equipNum].normalImage, typeof(Sprite)) as Sprite;
        item.spriteHighlighted = Resources.Load(DataManager.Instance.eData.Maces[equipNum].highlightImage, typeof(Sprite)) as Sprite;

        // Sets the same path strings already assigned to normal and highlight near the top of
        // Start.
        item.normal = DataManager.Instance.eData.Maces[equipNum].normalImage;
        item.highlight = DataManager.Instance.eData.Maces[equipNum].highlightImage;

        // The itemID values are compared by exact, case-sensitive string equality, so table keys
        // must match these spellings, including "connon" for CANNON. The checks are independent,
        // and an ID matching none of them leaves item.type unchanged.
        if (DataManager.Instance.eData.Maces[equipNum].itemID == "sword")
        {
            item.type = ItemType.SWORD;
        }
        if (DataManager.Instance.eData.Maces[equipNum].itemID == "axe")
        {
            item.type = ItemType.AXE;
        }
        if (DataManager.Instance.eData.Maces[equipNum].itemID == "mace")
        {
            item.type = ItemType.MACE;
        }
        if (DataManager.Instance.eData.Maces[equipNum].itemID == "connon")
        {
            item.type = ItemType.CANNON;
        }
        if (DataManager.Instance.eData.Maces[equipNum].itemID == "engine")
        {
            item.type = ItemType.ENGINE;
        }
        if (DataManager.Instance.eData.Maces[equipNum].itemID == "gear")
        {
            item.type = ItemType.GEAR;
        }
        if (DataManager.Instance.eData.Maces[equipNum].itemID == "sylinder")
        {
            item.type = ItemType.SYLINDER;
        }

        // This compares the row's base quality field, the same one MultiLanguageQualityName
        // returns on Korean systems, against the four tier strings listed in the comment above
        // SelectQuality. Each match sets both the Quality value and the particle color. A row
        // whose string matches none of them leaves both untouched.
        if (DataManager.Instance.eData.Maces[equipNum].quality == "일반")
        {
            item.quality = Quality.NORMAL;
            pSystem.startColor = Color.white;
        }
        if (DataManager.Instance.eData.Maces[equipNum].quality == "고급")
        {
            item.quality = Quality.RARE;
            pSystem.startColor = Color.green;
        }
        if (DataManager.Instance.eData.Maces[equipNum].quality == "희귀")
        {
            item.quality = Quality.EPIC;
            pSystem.startColor = Color.magenta;
        }
        if (DataManager.Instance.eData.Maces[equipNum].quality == "전설")
        {
            item.quality = Quality.REGEND;
            pSystem.startColor = Color.yellow;
        }

    }

    //일반, 고급, 희귀, 전설
    void SelectQuality()
    {
        // The integer overload of Random.Range excludes its maximum, so the roll is 0 to 100,
        // which is 101 equally likely values. They split into tier 1 for 16 values, tier 2 for 25,
        // tier 3 for 30 and tier 4 for 30. For example, a roll of 40 gives tier 2 and a roll of 41
        // gives tier 3.
        int qualityRandom = Random.Range(0, 101);

        if (qualityRandom < 16)
            qualityNum = 1;

        if (qualityRandom >= 16 && qualityRandom < 41)
            qualityNum = 2;

        if (qualityRandom >= 41 && qualityRandom < 71)
            qualityNum = 3;

        // Since the roll never exceeds 100, the upper test always passes here, and every possible
        // roll lands in exactly one of the four ranges.
        if (qualityRandom >= 71 && qualityRandom < 101)
            qualityNum = 4;

    }

    /// <summary>
    /// Each block matches one exact lowLevel and highLevel pair. The pairs are all distinct, so at
    /// most one block runs, and inside it only the branch for the current qualityNum assigns
    /// equipNum. Tier 4 draws from rows up to 26, tier 3 mostly from 37 to 56, tier 2 mostly from
    /// 66 to 82, and tier 1 mostly from 93 to 103. The two lowest bands are the exception: every
    /// tier draws from the same low rows there.
    /// </summary>
    void MaceSet()
    {
        // Worked example for this band: tier 4 calls IndexSet(0, 3) and gets one of rows 0, 1, 2
        // or 3. The other three tiers all get row 2 or 3.
        if (lowLevel == 1 && highLevel == 2)
        {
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
        if (lowLevel == 4 && highLevel == 6)
        {
            if (qualityNum == 4)
            {
                // A range whose first and last index are the same always returns that index, so
                // every tier in this band yields row 7.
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
        // This band overlaps 10 to 12 in level but is a separate pair. The two blocks carry
        // identical index tables, so either one gives the same distribution.
        if (lowLevel == 9 && highLevel == 11)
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
                // From here on, tier 1 jumps to rows in the nineties while tier 4 stays in the low
                // teens. The table therefore has to contain rows at least that far out once
                // players reach these bands.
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
        // In this band tiers 2 and 1 both use row 66. Tier 1 only returns to the nineties from the
        // next band on.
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
        // This band duplicates the 23 to 25 block exactly, so the one-level shift changes nothing
        // in the outcome.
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
        // Here tier 1 can reach row 100, and later bands go up to 103. The Maces table must hold
        // at least 104 rows for every branch to be readable.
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
        // This is the only band spanning three levels instead of two. Tier 2 here can return any
        // of rows 79 to 82, and tier 1 any of rows 101 to 103.
        if (lowLevel == 42 && highLevel == 45)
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
                equipNum = IndexSet(79, 82);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(101, 103);
            }
        }
    }


    /// <summary>
    /// Returns a uniformly random integer from first to last, both ends included. Adding one
    /// compensates for the exclusive maximum of the integer Random.Range. For example, IndexSet(4,
    /// 6) yields 4, 5 or 6, and IndexSet(7, 7) calls Range(7, 8) and always yields 7.
    /// </summary>
    int IndexSet(int first, int last)
    {
        return Random.Range(first, last + 1);
    }


    //한국어 영어 다국어로 설정
    public string MultiLanguageItemName()
    {
        // The empty initial value never survives, because every branch below assigns a value.
        string language = string.Empty;

        // The check reads the device's system language. Korean reads the base field, Japanese
        // reads the Jar-suffixed field, and every other language falls back to the Eng-suffixed
        // field.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            language = DataManager.Instance.eData.Maces[equipNum].itemName;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            language = DataManager.Instance.eData.Maces[equipNum].itemNameJar;
        }
        else
        {
            language = DataManager.Instance.eData.Maces[equipNum].itemNameEng;
        }
        return language;
    }

    /// <summary>
    /// Uses the same three-way language split as MultiLanguageItemName. On Korean systems the
    /// displayed quality name is the very string Start compares to choose the Quality value.
    /// </summary>
    public string MultiLanguageQualityName()
    {
        string language = string.Empty;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            language = DataManager.Instance.eData.Maces[equipNum].quality;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            language = DataManager.Instance.eData.Maces[equipNum].qualityJar;
        }
        else
        {
            language = DataManager.Instance.eData.Maces[equipNum].qualityEng;
        }
        return language;
    }

    /// <summary>
    /// Writes straight into item instead of returning, so item and equipNum must both be set first.
    /// All five option fields always come from the same language variant.
    /// </summary>
    public void MultiLanguageOptions()
    {
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            item.optionA = DataManager.Instance.eData.Maces[equipNum].optionA;
            item.optionB = DataManager.Instance.eData.Maces[equipNum].optionB;
            item.optionC = DataManager.Instance.eData.Maces[equipNum].optionC;
            item.optionD = DataManager.Instance.eData.Maces[equipNum].optionD;
            item.optionE = DataManager.Instance.eData.Maces[equipNum].optionE;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            item.optionA = DataManager.Instance.eData.Maces[equipNum].optionAJar;
            item.optionB = DataManager.Instance.eData.Maces[equipNum].optionBJar;
            item.optionC = DataManager.Instance.eData.Maces[equipNum].optionCJar;
            item.optionD = DataManager.Instance.eData.Maces[equipNum].optionDJar;
            item.optionE = DataManager.Instance.eData.Maces[equipNum].optionEJar;
        }
        else
        {
            item.optionA = DataManager.Instance.eData.Maces[equipNum].optionAEng;
            item.optionB = DataManager.Instance.eData.Maces[equipNum].optionBEng;
            item.optionC = DataManager.Instance.eData.Maces[equipNum].optionCEng;
            item.optionD = DataManager.Instance.eData.Maces[equipNum].optionDEng;
            item.optionE = DataManager.Instance.eData.Maces[equipNum].optionEEng;
        }
    }
}

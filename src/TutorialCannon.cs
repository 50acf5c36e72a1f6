/*
 * Randomly picks a cannon entry from DataManager's Cannons table and copies its stats, texts and
 * sprites into the linked Item. Start calls SelectQuality and then CannonSet, which fixes
 * equipNum. Every later read indexes Cannons[equipNum], so those two calls must come first. The
 * item name, quality label and option texts follow the device's system language. The entry's
 * quality label also tints the particle system. qualityNum is rolled, but every branch of
 * CannonSet draws from the same index range, so the quality roll does not change which entry is
 * used.
 */
using UnityEngine;

public class TutorialCannon : MonoBehaviour
{
    /// <summary>
    /// CannonSet only acts when this pair is exactly 1 and 2. Any other pair leaves equipNum at
    /// whatever value it already held.
    /// </summary>
    public int lowLevel;
    public int highLevel;
    public ParticleSystem pSystem;
    public Item item;

    /// <summary>
    /// qualityNum ends as 1 to 4 after SelectQuality. equipNum is the Cannons index used by every
    /// read in Start and the language methods.
    /// </summary>
    public int qualityNum;
    public int equipNum;

    /// <summary>
    /// Awake runs before Start, so these values overwrite any inspector setting before CannonSet
    /// checks them.
    /// </summary>
    void Awake()
    {

        lowLevel = 1;
        highLevel = 2;
    }

    // Use this for initialization
    void Start()
    {

        SelectQuality();
        CannonSet();

        // IndexSet(0, 5) can return any index from 0 to 5, so Cannons must have entries at all six
        // of those indices for these reads to succeed.
        item.normal = DataManager.Instance.eData.Cannons[equipNum].normalImage;
        item.highlight = DataManager.Instance.eData.Cannons[equipNum].highlightImage;
        item.itemName = MultiLanguageItemName();
        item.qualityName = MultiLanguageQualityName();
        item.selectItem = DataManager.Instance.eData.Cannons[equipNum].selectItem;
        MultiLanguageOptions();
        item.limitLevel = DataManager.Instance.eData.Cannons[equipNum].limitLevel;
        item.price = DataManager.Instance.eData.Cannons[equipNum].price;

        item.minAttack = DataManager.Instance.eData.Cannons[equipNum].minAttack;
        item.maxAttack = DataManager.Instance.eData.Cannons[equipNum].maxAttack;
        item.meanAttack = DataManager.Instance.eData.Cannons[equipNum].meanAttack;

        item.healthUp = DataManager.Instance.eData.Cannons[equipNum].healthUp;
        item.staminaUp = DataManager.Instance.eData.Cannons[equipNum].staminaUp;
        item.attackUp = DataManager.Instance.eData.Cannons[equipNum].attackUp;
        item.defenceUp = DataManager.Instance.eData.Cannons[equipNum].defenceUp;
        item.comboUp = DataManager.Instance.eData.Cannons[equipNum].comboUp;
        item.isSkill = DataManager.Instance.eData.Cannons[equipNum].isSkill;
        item.criticalUp = DataManager.Instance.eData.Cannons[equipNum].criticalUp;
        item.sturnUp = DataManager.Instance.eData.Cannons[equipNum].sturnUp;
        item.boomAttackUp = DataManager.Instance.eData.Cannons[equipNum].boomAttackUp;
        item.maxBulletUp = DataManager.Instance.eData.Cannons[equipNum].maxBulletUp;
        item.maxBoomUp = DataManager.Instance.eData.Cannons[equipNum].maxBoomUp;
        item.speedUp = DataManager.Instance.eData.Cannons[equipNum].speedUp;
        item.longAttackSpeedUp = DataManager.Instance.eData.Cannons[equipNum].longAttackSpeedUp;
        item.hillKitUp = DataManager.Instance.eData.Cannons[equipNum].hillKitUp;
        item.maxSize = DataManager.Instance.eData.Cannons[equipNum].maxSize;

        // The image strings double as Resources paths. If no Sprite exists at a path,
        // Resources.Load returns null and the sprite field stays null.
        item.spriteNeutral = Resources.Load(DataManager.Instance.eData.Cannons[equipNum].normalImage, typeof(Sprite)) as Sprite;
        item.spriteHighlighted = Resources.Load(DataManager.Instance.eData.Cannons[equipNum].highlightImage, typeof(Sprite)) as Sprite;

        item.normal = DataManager.Instance.eData.Cannons[equipNum].normalImage;
        item.highlight = DataManager.Instance.eData.Cannons[equipNum].highlightImage;

        // Each ID check is a separate exact, case-sensitive comparison, so the last match wins. An
        // ID matching none leaves item.type unchanged.
        if (DataManager.Instance.eData.Cannons[equipNum].itemID == "sword")
        {
            item.type = ItemType.SWORD;
        }
        if (DataManager.Instance.eData.Cannons[equipNum].itemID == "axe")
        {
            item.type = ItemType.AXE;
        }
        if (DataManager.Instance.eData.Cannons[equipNum].itemID == "mace")
        {
            item.type = ItemType.MACE;
        }
        if (DataManager.Instance.eData.Cannons[equipNum].itemID == "connon")
        {
            item.type = ItemType.CANNON;
        }
        if (DataManager.Instance.eData.Cannons[equipNum].itemID == "engine")
        {
            item.type = ItemType.ENGINE;
        }
        if (DataManager.Instance.eData.Cannons[equipNum].itemID == "gear")
        {
            item.type = ItemType.GEAR;
        }
        if (DataManager.Instance.eData.Cannons[equipNum].itemID == "sylinder")
        {
            item.type = ItemType.SYLINDER;
        }

        // The Korean quality label stored in the table selects both the Quality value and the
        // particle start colour. A label matching none of the four leaves both unchanged.
        if (DataManager.Instance.eData.Cannons[equipNum].quality == "일반")
        {
            item.quality = Quality.NORMAL;
            pSystem.startColor = Color.white;
        }
        if (DataManager.Instance.eData.Cannons[equipNum].quality == "고급")
        {
            item.quality = Quality.RARE;
            pSystem.startColor = Color.green;
        }
        if (DataManager.Instance.eData.Cannons[equipNum].quality == "희귀")
        {
            item.quality = Quality.EPIC;
            pSystem.startColor = Color.magenta;
        }
        if (DataManager.Instance.eData.Cannons[equipNum].quality == "전설")
        {
            item.quality = Quality.REGEND;
            pSystem.startColor = Color.yellow;
        }

    }

    /// <summary>
    /// Random.Range with ints excludes the maximum, so qualityRandom is 0..100, 101 values. The
    /// bands overlap at 15 and 50: qualityRandom 15 first sets 2 then 3, 50 sets 3 then 4, because
    /// later checks overwrite. Result: 0-4 gives 1, 5-14 gives 2, 15-49 gives 3, 50-100 gives 4.
    /// </summary>
    void SelectQuality()
    {
        int qualityRandom = Random.Range(0, 101);

        //전설
        if (qualityRandom < 5)
        {
            qualityNum = 1;
        }

        //희귀
        if (qualityRandom >= 5 && qualityRandom < 16)
        {
            qualityNum = 2;
        }

        //고급
        if (qualityRandom >= 15 && qualityRandom < 51)
        {
            qualityNum = 3;
        }

        //일반
        if (qualityRandom >= 50 && qualityRandom < 101)
        {
            qualityNum = 4;
        }
    }

    /// <summary>
    /// Example: qualityNum 2 still runs IndexSet(0, 5), which is Random.Range(0, 6), giving
    /// equipNum 0 to 5. It is the same as every other quality.
    /// </summary>
    void CannonSet()
    {
        if (lowLevel == 1 && highLevel == 2)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(0, 5);
            }


            if (qualityNum == 3)
            {
                equipNum = IndexSet(0, 5);
            }


            if (qualityNum == 2)
            {
                equipNum = IndexSet(0, 5);
            }


            if (qualityNum == 1)
            {
                equipNum = IndexSet(0, 5);
            }

        }
    }

    /// <summary>
    /// Adds one to last because the int overload of Random.Range excludes its maximum, which makes
    /// last reachable. IndexSet(0, 5) yields one of six values, 0 through 5.
    /// </summary>
    int IndexSet(int first, int last)
    {
        return Random.Range(first, last + 1);
    }



    /// <summary>
    /// Korean reads itemName, Japanese reads itemNameJar, and every other system language falls
    /// back to itemNameEng.
    /// </summary>
    public string MultiLanguageItemName()
    {
        string language = string.Empty;
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            language = DataManager.Instance.eData.Cannons[equipNum].itemName;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            language = DataManager.Instance.eData.Cannons[equipNum].itemNameJar;
        }
        else
        {
            language = DataManager.Instance.eData.Cannons[equipNum].itemNameEng;
        }

        return language;
    }

    /// <summary>
    /// Uses the same language split as MultiLanguageItemName. Under Korean it returns the same
    /// quality string that Start compares against.
    /// </summary>
    public string MultiLanguageQualityName()
    {
        string language = string.Empty;
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            language = DataManager.Instance.eData.Cannons[equipNum].quality;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            language = DataManager.Instance.eData.Cannons[equipNum].qualityJar;
        }
        else
        {
            language = DataManager.Instance.eData.Cannons[equipNum].qualityEng;
        }

        return language;
    }

  
    /// <summary>
    /// Writes all five option texts straight into item instead of returning them. It picks the
    /// plain, Jar or Eng field set by system language.
    /// </summary>
    public void MultiLanguageOptions()
    {
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            item.optionA = DataManager.Instance.eData.Cannons[equipNum].optionA;
            item.optionB = DataManager.Instance.eData.Cannons[equipNum].optionB;
            item.optionC = DataManager.Instance.eData.Cannons[equipNum].optionC;
            item.optionD = DataManager.Instance.eData.Cannons[equipNum].optionD;
            item.optionE = DataManager.Instance.eData.Cannons[equipNum].optionE;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            item.optionA = DataManager.Instance.eData.Cannons[equipNum].optionAJar;
            item.optionB = DataManager.Instance.eData.Cannons[equipNum].optionBJar;
            item.optionC = DataManager.Instance.eData.Cannons[equipNum].optionCJar;
            item.optionD = DataManager.Instance.eData.Cannons[equipNum].optionDJar;
            item.optionE = DataManager.Instance.eData.Cannons[equipNum].optionEJar;
        }
        else
        {
            item.optionA = DataManager.Instance.eData.Cannons[equipNum].optionAEng;
            item.optionB = DataManager.Instance.eData.Cannons[equipNum].optionBEng;
            item.optionC = DataManager.Instance.eData.Cannons[equipNum].optionCEng;
            item.optionD = DataManager.Instance.eData.Cannons[equipNum].optionDEng;
            item.optionE = DataManager.Instance.eData.Cannons[equipNum].optionEEng;
        }
    }
}

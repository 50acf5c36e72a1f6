/*
 * Rolls a random gear drop and fills the attached item with that gear's data. Awake reads the
 * current monster level range from the scene's DungonMonsterGenerator. Start then rolls a quality
 * tier and picks an index into DataManager's gear table, from a range set by that tier and the
 * level pair. It copies the chosen table row into item, including sprites, localized text, item
 * type, quality and the particle start color. Every lookup indexes Gears with the same equipNum,
 * so the chosen index must lie inside the table.
 */
using UnityEngine;

public class GearSetting:MonoBehaviour
{
    /// <summary>
    /// Level range read from the generator in Awake; GearSet only recognizes specific exact pairs
    /// such as 1 and 2 or 42 and 45.
    /// </summary>
    public int lowLevel;
    public int highLevel;
    /// <summary>
    /// Its start color is set from the quality string of the chosen row, so it must be assigned
    /// whenever that string matches one of the four checks in Start.
    /// </summary>
    public ParticleSystem pSystem;
    /// <summary>
    /// Used only in Awake to read the level range.
    /// </summary>
    DungonMonsterGenerator dGenerrator;
    /// <summary>
    /// Receives every value copied in Start, so it must be set before Start runs.
    /// </summary>
    public Item item;
    /// <summary>
    /// Quality tier from 1 to 4 set by SelectQuality; it only chooses which index range GearSet
    /// draws from.
    /// </summary>
    public int qualityNum;
    /// <summary>
    /// Row index into DataManager.Instance.eData.Gears; when no level pair in GearSet matches, it
    /// keeps whatever value it already had.
    /// </summary>
    public int equipNum;

    /// <summary>
    /// Runs before Start, so the level range is in place when GearSet reads it.
    /// </summary>
    void Awake()
    {
        // GameObject.Find only returns an active object with this exact name; if none exists it
        // returns null and GetComponent throws, so the generator must be present and active before
        // this object wakes.
        dGenerrator = GameObject.Find("DungoenMonsterGenerator").GetComponent<DungonMonsterGenerator>();
        
            lowLevel = dGenerrator.monsterLowLevel;
            highLevel = dGenerrator.monsterHighLevel;
        

    }

    /// <summary>
    /// The order matters: SelectQuality must set qualityNum before GearSet uses it, and GearSet
    /// must set equipNum before any row is read.
    /// </summary>
    void Start()
    {
        SelectQuality();
        GearSet();
        
      
            // From here each statement copies one field of the chosen row into item, so item must
            // already be assigned and equipNum must be a valid index.
            item.normal = DataManager.Instance.eData.Gears[equipNum].normalImage;

            item.highlight = DataManager.Instance.eData.Gears[equipNum].highlightImage;

            item.itemName = MultiLanguageItemName();

            item.qualityName = MultiLanguageQualityName();
        
            item.selectItem = DataManager.Instance.eData.Gears[equipNum].selectItem;

            // Fills the five option texts in the system language, using the same language rule as
            // the two name methods.
            MultiLanguageOptions();

            item.limitLevel = DataManager.Instance.eData.Gears[equipNum].limitLevel;

            item.price = DataManager.Instance.eData.Gears[equipNum].price;

            item.minAttack = DataManager.Instance.eData.Gears[equipNum].minAttack;

            item.maxAttack = DataManager.Instance.eData.Gears[equipNum].maxAttack;

            item.meanAttack = DataManager.Instance.eData.Gears[equipNum].meanAttack;

            item.healthUp = DataManager.Instance.eData.Gears[equipNum].healthUp;

            item.staminaUp = DataManager.Instance.eData.Gears[equipNum].staminaUp;

            item.attackUp = DataManager.Instance.eData.Gears[equipNum].attackUp;

            item.defenceUp = DataManager.Instance.eData.Gears[equipNum].defenceUp;

            item.comboUp = DataManager.Instance.eData.Gears[equipNum].comboUp;

            item.isSkill = DataManager.Instance.eData.Gears[equipNum].isSkill;

            item.criticalUp = DataManager.Instance.eData.Gears[equipNum].criticalUp;

            item.sturnUp = DataManager.Instance.eData.Gears[equipNum].sturnUp;

            item.boomAttackUp = DataManager.Instance.eData.Gears[equipNum].boomAttackUp;

            item.maxBulletUp = DataManager.Instance.eData.Gears[equipNum].maxBulletUp;

            item.maxBoomUp = DataManager.Instance.eData.Gears[equipNum].maxBoomUp;

            item.speedUp = DataManager.Instance.eData.Gears[equipNum].speedUp;

            item.longAttackSpeedUp = DataManager.Instance.eData.Gears[equipNum].longAttackSpeedUp;

            item.hillKitUp = DataManager.Instance.eData.Gears[equipNum].hillKitUp;

            item.maxSize = DataManager.Instance.eData.Gears[equipNum].maxSize;

            //아이템 이미지 읽기
            item.spriteNeutral = Resources.Load(DataManager.Instance.eData.Gears[equipNum].normalImage, typeof(Sprite)) as Sprite;

            // Resources.Load looks the path up under a Resources folder and returns null if no
            // Sprite is found there, leaving the sprite fields null rather than failing.
            item.spriteHighlighted = Resources.Load(DataManager.Instance.eData.Gears[equipNum].highlightImage, typeof(Sprite)) as Sprite;

            //아아템 노멀, 하이라이트 읽기
            item.normal = DataManager.Instance.eData.Gears[equipNum].normalImage;

            item.highlight = DataManager.Instance.eData.Gears[equipNum].highlightImage;
          
               //무기 종류 읽기

            if (DataManager.Instance.eData.Gears[equipNum].itemID == "sword") { item.type = ItemType.SWORD; }

            // Each itemID is compared against fixed strings with separate if statements, so at
            // most one matches; if none does, item.type keeps the value it already had.
            if (DataManager.Instance.eData.Gears[equipNum].itemID == "axe") { item.type = ItemType.AXE; }

            if (DataManager.Instance.eData.Gears[equipNum].itemID == "mace") { item.type = ItemType.MACE; }

            if (DataManager.Instance.eData.Gears[equipNum].itemID == "connon") { item.type = ItemType.CANNON; }

            //빗맥 종류 읽기

            if (DataManager.Instance.eData.Gears[equipNum].itemID == "engine") { item.type = ItemType.ENGINE; }

            if (DataManager.Instance.eData.Gears[equipNum].itemID == "gear") { item.type = ItemType.GEAR; }

            if (DataManager.Instance.eData.Gears[equipNum].itemID == "sylinder") { item.type = ItemType.SYLINDER;}

            //등급 읽기

            if (DataManager.Instance.eData.Gears[equipNum].quality == "일반") { item.quality = Quality.NORMAL; pSystem.startColor = Color.white; }

            // Quality is matched against the row's quality field, the same one shown as the name
            // under a Korean system language, so the enum and particle color do not depend on the
            // localized name set above; an unmatched string leaves both unchanged.
            if (DataManager.Instance.eData.Gears[equipNum].quality == "고급") { item.quality = Quality.RARE; pSystem.startColor = Color.green; }

            if (DataManager.Instance.eData.Gears[equipNum].quality == "희귀") { item.quality = Quality.EPIC; pSystem.startColor = Color.magenta; }

            if (DataManager.Instance.eData.Gears[equipNum].quality == "전설") { item.quality = Quality.REGEND; pSystem.startColor = Color.yellow; }
    }

    /// <summary>
    /// Maps the roll to a tier: 0 to 4 gives 1, 5 to 14 gives 2, 15 to 29 gives 3 and 30 to 100
    /// gives 4, so out of 101 possible rolls tier 1 covers 5, tier 2 covers 10, tier 3 covers 15
    /// and tier 4 covers 71.
    /// </summary>
    void SelectQuality()
    {
        // The integer overload of Random.Range excludes its upper bound, so 101 here makes 100 the
        // largest roll.
        int qualityRandom = Random.Range(0, 101);

        if (qualityRandom < 5) { qualityNum = 1; }

        if (qualityRandom >= 5 && qualityRandom < 16) { qualityNum = 2; }

        if (qualityRandom >= 15 && qualityRandom < 30) { qualityNum = 3; }

        if (qualityRandom >= 30 && qualityRandom < 101) { qualityNum = 4; }
    }

    /// <summary>
    /// Chooses equipNum by matching lowLevel and highLevel against a fixed list of exact pairs,
    /// then drawing from the index range given for qualityNum in that pair. Every pair in the list
    /// is distinct and each if compares both bounds exactly, so at most one block runs; a level
    /// pair outside the list leaves equipNum unchanged.
    /// </summary>
    void GearSet()
    {
        // In the two lowest pairs tier 4 always gives index 0 and tiers 1 to 3 share the range 1
        // to 2.
        if (lowLevel == 1 && highLevel == 2)
        {
            if (qualityNum == 4) { equipNum = IndexSet(0, 0); }

            if (qualityNum == 3) { equipNum = IndexSet(1, 2); }

            if (qualityNum == 2) { equipNum = IndexSet(1, 2); }

            if (qualityNum == 1) { equipNum = IndexSet(1, 2); }

        }

        if (lowLevel == 2 && highLevel == 4)
        {
            if (qualityNum == 4) { equipNum = IndexSet(0, 0); }

            if (qualityNum == 3) { equipNum = IndexSet(1, 2); }

            if (qualityNum == 2) { equipNum = IndexSet(1, 2); }

            if (qualityNum == 1) { equipNum = IndexSet(1, 2); }
        }

        if (lowLevel == 4 && highLevel == 6)
        {
            if (qualityNum == 4) { equipNum = IndexSet(2, 2); }

            if (qualityNum == 3) { equipNum = IndexSet(2, 2); }

            if (qualityNum == 2) { equipNum = IndexSet(3, 3); }

            // From this pair on, tier 1 draws from indices of 15 and above while tiers 2 to 4 stay
            // below 15; here it always yields 15.
            if (qualityNum == 1) { equipNum = IndexSet(15, 15); }
        }

        if (lowLevel == 6 && highLevel == 8)
        {
            if (qualityNum == 4) { equipNum = IndexSet(3, 3); }

            if (qualityNum == 3) { equipNum = IndexSet(3, 3); }

            if (qualityNum == 2) { equipNum = IndexSet(3, 3); }

            if (qualityNum == 1) { equipNum = IndexSet(15, 15); }
        }

        if (lowLevel == 8 && highLevel == 10)
        {
            // A range such as 3 to 4 picks either index with equal chance through IndexSet.
            if (qualityNum == 4) { equipNum = IndexSet(3, 4); }

            if (qualityNum == 3) { equipNum = IndexSet(3, 4); }

            if (qualityNum == 2) { equipNum = IndexSet(3, 4); }

            if (qualityNum == 1) { equipNum = IndexSet(15, 16); }

        }

        if (lowLevel == 9 && highLevel == 11)
        {
            if (qualityNum == 4) { equipNum = IndexSet(4, 4); }

            if (qualityNum == 3) { equipNum = IndexSet(4, 4); }

            if (qualityNum == 2) { equipNum = IndexSet(4, 4); }

            if (qualityNum == 1) { equipNum = IndexSet(16, 16); }

        }

        if (lowLevel == 10 && highLevel == 12)
        {
            if (qualityNum == 4) { equipNum = IndexSet(4, 5); }

            if (qualityNum == 3) { equipNum = IndexSet(4, 5); }

            if (qualityNum == 2) { equipNum = IndexSet(4, 5); }

            if (qualityNum == 1) { equipNum = IndexSet(16, 17); }
        }

        if (lowLevel == 11 && highLevel == 13)
        {
            if (qualityNum == 4) { equipNum = IndexSet(4, 5); }

            if (qualityNum == 3) { equipNum = IndexSet(4, 5); }

            if (qualityNum == 2) { equipNum = IndexSet(4, 5); }

            if (qualityNum == 1) { equipNum = IndexSet(16, 17); }

        }

        if (lowLevel == 12 && highLevel == 14)
        {
            if (qualityNum == 4) { equipNum = IndexSet(4, 5); }

            if (qualityNum == 3) { equipNum = IndexSet(4, 5); }

            if (qualityNum == 2) { equipNum = IndexSet(4, 5); }

            if (qualityNum == 1) { equipNum = IndexSet(16, 17); }
        }

        if (lowLevel == 13 && highLevel == 15)
        {
            if (qualityNum == 4) { equipNum = IndexSet(4, 5); }

            if (qualityNum == 3) { equipNum = IndexSet(4, 5); }

            if (qualityNum == 2) { equipNum = IndexSet(4, 5); }

            if (qualityNum == 1) { equipNum = IndexSet(16, 17); }
        }

        if (lowLevel == 15 && highLevel == 17)
        {
            if (qualityNum == 4) { equipNum = IndexSet(5, 6); }

            if (qualityNum == 3) { equipNum = IndexSet(5, 6); }

            if (qualityNum == 2) { equipNum = IndexSet(5, 6); }

            if (qualityNum == 1) { equipNum = IndexSet(17, 18); }
        }

        if (lowLevel == 17 && highLevel == 19)
        {
            if (qualityNum == 4) { equipNum = IndexSet(6, 6); }

            if (qualityNum == 3) { equipNum = IndexSet(6, 6); }

            if (qualityNum == 2) { equipNum = IndexSet(6, 6); }

            if (qualityNum == 1) { equipNum = IndexSet(17, 18); }

        }

        if (lowLevel == 19 && highLevel == 21)
        {
            if (qualityNum == 4) { equipNum = IndexSet(6, 7); }

            if (qualityNum == 3) { equipNum = IndexSet(6, 7); }

            if (qualityNum == 2) { equipNum = IndexSet(6, 7); }

            if (qualityNum == 1) { equipNum = IndexSet(18, 19); }

        }

        if (lowLevel == 21 && highLevel == 23)
        {
            if (qualityNum == 4) { equipNum = IndexSet(6, 7); }

            if (qualityNum == 3) { equipNum = IndexSet(6, 7); }

            if (qualityNum == 2) { equipNum = IndexSet(6, 7); }

            if (qualityNum == 1) { equipNum = IndexSet(18, 19); }
        }

        if (lowLevel == 23 && highLevel == 25)
        {
            if (qualityNum == 4) { equipNum = IndexSet(6, 7); }

            if (qualityNum == 3) { equipNum = IndexSet(6, 7); }

            if (qualityNum == 2) { equipNum = IndexSet(6, 7); }

            if (qualityNum == 1) { equipNum = IndexSet(18, 19); }

        }

        if (lowLevel == 24 && highLevel == 26)
        {
            if (qualityNum == 4) { equipNum = IndexSet(7, 8); }

            if (qualityNum == 3) { equipNum = IndexSet(7, 8); }

            if (qualityNum == 2) { equipNum = IndexSet(7, 8); }

            if (qualityNum == 1) { equipNum = IndexSet(19, 20); }
        }

        if (lowLevel == 25 && highLevel == 27)
        {
            if (qualityNum == 4) { equipNum = IndexSet(7, 8); }

            if (qualityNum == 3) { equipNum = IndexSet(7, 8); }

            if (qualityNum == 2) { equipNum = IndexSet(7, 8); }

            if (qualityNum == 1) { equipNum = IndexSet(19, 20); }
        }

        if (lowLevel == 26 && highLevel == 28)
        {
            if (qualityNum == 4) { equipNum = IndexSet(7, 8); }

            if (qualityNum == 3) { equipNum = IndexSet(7, 8); }

            if (qualityNum == 2) { equipNum = IndexSet(7, 8); }

            if (qualityNum == 1) { equipNum = IndexSet(19, 20); }

        }

        if (lowLevel == 27 && highLevel == 29)
        {
            if (qualityNum == 4) { equipNum = IndexSet(7, 8); }

            if (qualityNum == 3) { equipNum = IndexSet(7, 8); }

            if (qualityNum == 2) { equipNum = IndexSet(7, 8); }

            if (qualityNum == 1) { equipNum = IndexSet(19, 20); }
        }

        if (lowLevel == 28 && highLevel == 30)
        {
            if (qualityNum == 4) { equipNum = IndexSet(8, 8); }

            if (qualityNum == 3) { equipNum = IndexSet(8, 8); }

            if (qualityNum == 2) { equipNum = IndexSet(8, 8); }

            if (qualityNum == 1) { equipNum = IndexSet(19, 20); }
        }

        if (lowLevel == 30 && highLevel == 32)
        {
            if (qualityNum == 4) { equipNum = IndexSet(8, 9); }

            if (qualityNum == 3) { equipNum = IndexSet(8, 9); }

            if (qualityNum == 2) { equipNum = IndexSet(8, 9); }

            if (qualityNum == 1) { equipNum = IndexSet(20, 21); }
        }

        if (lowLevel == 32 && highLevel == 34)
        {
            if (qualityNum == 4) { equipNum = IndexSet(8, 9); }

            if (qualityNum == 3) { equipNum = IndexSet(8, 9); }

            if (qualityNum == 2) { equipNum = IndexSet(8, 9); }

            if (qualityNum == 1) { equipNum = IndexSet(20, 21); }
        }

        if (lowLevel == 34 && highLevel == 36)
        {
            if (qualityNum == 4) { equipNum = IndexSet(8, 9); }

            if (qualityNum == 3) { equipNum = IndexSet(8, 9); }

            if (qualityNum == 2) { equipNum = IndexSet(8, 9); }

            if (qualityNum == 1) { equipNum = IndexSet(20, 21); }
        }

        if (lowLevel == 36 && highLevel == 38)
        {
            if (qualityNum == 4) { equipNum = IndexSet(9, 10); }

            if (qualityNum == 3) { equipNum = IndexSet(9, 10); }

            if (qualityNum == 2) { equipNum = IndexSet(9, 10); }

            if (qualityNum == 1) { equipNum = IndexSet(21, 22); }
        }

        if (lowLevel == 38 && highLevel == 40)
        {
            if (qualityNum == 4) { equipNum = IndexSet(9, 10); }

            if (qualityNum == 3) { equipNum = IndexSet(9, 10); }

            if (qualityNum == 2) { equipNum = IndexSet(9, 10); }

            if (qualityNum == 1) { equipNum = IndexSet(21, 22); }
        }

        if (lowLevel == 40 && highLevel == 42)
        {
            if (qualityNum == 4) { equipNum = IndexSet(10, 11); }

            if (qualityNum == 3) { equipNum = IndexSet(10, 11); }

            if (qualityNum == 2) { equipNum = IndexSet(10, 11); }

            if (qualityNum == 1) { equipNum = IndexSet(22, 23); }
        }

        if (lowLevel == 41 && highLevel == 43)
        {
            if (qualityNum == 4) { equipNum = IndexSet(10, 11); }

            if (qualityNum == 3) { equipNum = IndexSet(10, 11); }

            if (qualityNum == 2) { equipNum = IndexSet(10, 11); }

            if (qualityNum == 1) { equipNum = IndexSet(22, 23); }
        }

        if (lowLevel == 42 && highLevel == 45)
        {
            if (qualityNum == 4) { equipNum = IndexSet(10, 11); }

            if (qualityNum == 3) { equipNum = IndexSet(10, 11); }

            if (qualityNum == 2) { equipNum = IndexSet(10, 11); }

            if (qualityNum == 1) { equipNum = IndexSet(22, 23); }
        }
    }

    /// <summary>
    /// Returns a random index from first to last, both inclusive, by passing last + 1 as the
    /// exclusive upper bound of the integer Random.Range; for example IndexSet(16, 17) calls
    /// Random.Range(16, 18) and gives 16 or 17, and equal bounds always return that value.
    /// </summary>
    int IndexSet(int first, int last)
    {
        return Random.Range(first, last + 1);
    }

    /// <summary>
    /// Picks the row's item name by Application.systemLanguage: Korean uses itemName, Japanese uses
    /// itemNameJar and every other language falls back to itemNameEng.
    /// </summary>
    public string MultiLanguageItemName()
    {
        string multiLanguage = string.Empty;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            multiLanguage = DataManager.Instance.eData.Gears[equipNum].itemName;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            multiLanguage = DataManager.Instance.eData.Gears[equipNum].itemNameJar;
        }
        else
        {
            multiLanguage = DataManager.Instance.eData.Gears[equipNum].itemNameEng;
        }

        return multiLanguage;
    }

    /// <summary>
    /// Same language rule for the quality label; the Korean branch returns the same quality field
    /// that Start matches to set the enum.
    /// </summary>
    public string MultiLanguageQualityName()
    {
        string multiLanguage = string.Empty;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            multiLanguage = DataManager.Instance.eData.Gears[equipNum].quality;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            multiLanguage = DataManager.Instance.eData.Gears[equipNum].qualityJar;
        }
        else
        {
            multiLanguage = DataManager.Instance.eData.Gears[equipNum].qualityEng;
        }

        return multiLanguage;
    }



    /// <summary>
    /// Writes straight into item instead of returning, choosing the base, Jar or Eng set of the
    /// five option fields by the same language rule.
    /// </summary>
    public void MultiLanguageOptions()
    {
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            item.optionA = DataManager.Instance.eData.Gears[equipNum].optionA;

            item.optionB = DataManager.Instance.eData.Gears[equipNum].optionB;

            item.optionC = DataManager.Instance.eData.Gears[equipNum].optionC;

            item.optionD = DataManager.Instance.eData.Gears[equipNum].optionD;

            item.optionE = DataManager.Instance.eData.Gears[equipNum].optionE;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            item.optionA = DataManager.Instance.eData.Gears[equipNum].optionAJar;

            item.optionB = DataManager.Instance.eData.Gears[equipNum].optionBJar;

            item.optionC = DataManager.Instance.eData.Gears[equipNum].optionCJar;

            item.optionD = DataManager.Instance.eData.Gears[equipNum].optionDJar;

            item.optionE = DataManager.Instance.eData.Gears[equipNum].optionEJar;
        }
        else
        {
            item.optionA = DataManager.Instance.eData.Gears[equipNum].optionAEng;

            item.optionB = DataManager.Instance.eData.Gears[equipNum].optionBEng;

            item.optionC = DataManager.Instance.eData.Gears[equipNum].optionCEng;

            item.optionD = DataManager.Instance.eData.Gears[equipNum].optionDEng;

            item.optionE = DataManager.Instance.eData.Gears[equipNum].optionEEng;
        }
    }

  
}

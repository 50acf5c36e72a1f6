/*
 * Rolls a random engine item when the object starts and copies that engine's data onto the
 * attached Item component. Awake reads a minimum and maximum level pair from the scene's monster
 * generator. Start then rolls a quality number from 1 to 4. EngineSet uses that number and the
 * level pair to pick a random index in DataManager.Instance.eData.Engines, and every later step
 * reads that same row. The row supplies images, sprites, stats, type, quality and text in the
 * system language, and its quality string also sets the particle effect colour.
 */
using UnityEngine;

/// <summary>
/// Works on the Item referenced by the item field and on the particle system in pSystem, so both
/// must be assigned before Start runs; the Awake and then Start order carries the whole roll.
/// </summary>
public class EngineSetting : MonoBehaviour
{

    public int lowLevel;            // 다음 스테이지의 최저 레벨 
    public int highLevel;           // 다음 스테이지의 최고 레벨

    public ParticleSystem pSystem;  // 등급 표시 이펙트

    /// <summary>
    /// Found by name in Awake and used there only to copy the level pair; nothing else in the class
    /// reads it.
    /// </summary>
    private DungonMonsterGenerator dGenerrator;

    public Item item;            // 현재 이 엔진에 붙어있는 Item component

    /// <summary>
    /// Set by SelectQuality to a value from 1 to 4 and read only by EngineSet to choose an index
    /// range; the quality the item shows comes from the chosen data row's quality string, not from
    /// this number.
    /// </summary>
    public int qualityNum;     // 아이템 품질 번호
    /// <summary>
    /// Every read of Engines after EngineSet uses this index; if the level pair matches none of
    /// EngineSet's cases, it keeps whatever value it already had, which is 0 unless it was set in
    /// the Inspector.
    /// </summary>
    public int equipNum;       // 아이템이 데이터사브젝트 안에서 가지고 있는 번호
 

	// Use this for initialization
	void Awake ()
    {
        // Needs a scene object with exactly this name that carries a DungonMonsterGenerator; if
        // none exists, Find returns null and this line throws, so the level pair is never read.
        dGenerrator = GameObject.Find("DungoenMonsterGenerator").GetComponent<DungonMonsterGenerator>();

        // Copied in Awake so that the pair is in place before Start calls EngineSet, which needs
        // the exact pair to appear among its cases, for example 4 and 6.
        lowLevel = dGenerrator.monsterLowLevel;
        highLevel = dGenerrator.monsterHighLevel;
	} 
	
    /// <summary>
    /// The order matters: quality first, then the index, then every copy from the row, because all
    /// the copying below reads equipNum.
    /// </summary>
    void Start()
    {
        // 난수를 통해  품질과 품질에따른 아이템의 종류를 결정한다 배치 후 불러준다.
        SelectQuality();
        // Must run after SelectQuality because EngineSet branches on qualityNum; running it first
        // would use a stale or default quality.
        EngineSet();

        // 배치에 따른 엔진 등장
        item.normal = DataManager.Instance.eData.Engines[equipNum].normalImage;
        item.highlight = DataManager.Instance.eData.Engines[equipNum].highlightImage;
        // Both helpers choose between the Korean, Jar and Eng fields of the same row based on
        // Application.systemLanguage.
        item.itemName = MultiLanguageItemName();
        item.qualityName = MultiLanguageQualityName();
        item.selectItem = DataManager.Instance.eData.Engines[equipNum].selectItem;
        // Writes optionA through optionE straight onto item rather than returning a value.
        MultiLanguageOptions();

        // 배치에 따른 엔진 스탯
        item.limitLevel = DataManager.Instance.eData.Engines[equipNum].limitLevel;
        item.price = DataManager.Instance.eData.Engines[equipNum].price;
        item.minAttack = DataManager.Instance.eData.Engines[equipNum].minAttack;
        item.maxAttack = DataManager.Instance.eData.Engines[equipNum].maxAttack;
        item.meanAttack = DataManager.Instance.eData.Engines[equipNum].meanAttack;

        item.healthUp = DataManager.Instance.eData.Engines[equipNum].healthUp;
        item.staminaUp = DataManager.Instance.eData.Engines[equipNum].staminaUp;
        item.attackUp = DataManager.Instance.eData.Engines[equipNum].attackUp;
        item.defenceUp = DataManager.Instance.eData.Engines[equipNum].defenceUp;
        item.comboUp = DataManager.Instance.eData.Engines[equipNum].comboUp;

        item.isSkill = DataManager.Instance.eData.Engines[equipNum].isSkill;

        item.criticalUp = DataManager.Instance.eData.Engines[equipNum].criticalUp;
        item.sturnUp = DataManager.Instance.eData.Engines[equipNum].sturnUp;
        item.boomAttackUp = DataManager.Instance.eData.Engines[equipNum].boomAttackUp;
        item.maxBulletUp = DataManager.Instance.eData.Engines[equipNum].maxBulletUp;
        item.maxBoomUp = DataManager.Instance.eData.Engines[equipNum].maxBoomUp;
        item.speedUp = DataManager.Instance.eData.Engines[equipNum].speedUp;
        item.longAttackSpeedUp = DataManager.Instance.eData.Engines[equipNum].longAttackSpeedUp;
        item.hillKitUp = DataManager.Instance.eData.Engines[equipNum].hillKitUp;
        item.maxSize = DataManager.Instance.eData.Engines[equipNum].maxSize;
        // The row's image strings are used as Resources paths; Resources.Load gives null when no
        // Sprite sits at that path, and the sprite field then ends up null.
        item.spriteNeutral = (Sprite)Resources.Load(DataManager.Instance.eData.Engines[equipNum].normalImage, typeof(Sprite));
        item.spriteHighlighted = (Sprite)Resources.Load(DataManager.Instance.eData.Engines[equipNum].highlightImage, typeof(Sprite));


        item.normal = DataManager.Instance.eData.Engines[equipNum].normalImage;
        item.highlight = DataManager.Instance.eData.Engines[equipNum].highlightImage;

        // These checks are separate ifs on exact, case-sensitive strings, so at most one can
        // match; an itemID outside the seven listed leaves item.type as it was, for example an ID
        // of "Sword" would match nothing.
        if (DataManager.Instance.eData.Engines[equipNum].itemID == "sword")
        {
            item.type = ItemType.SWORD;
        }
        if (DataManager.Instance.eData.Engines[equipNum].itemID == "axe")
        {
            item.type = ItemType.AXE;
        }
        if (DataManager.Instance.eData.Engines[equipNum].itemID == "mace")
        {
            item.type = ItemType.MACE;
        }
        if (DataManager.Instance.eData.Engines[equipNum].itemID == "connon")
        {
            item.type = ItemType.CANNON;
        }
        if (DataManager.Instance.eData.Engines[equipNum].itemID == "engine")
        {
            item.type = ItemType.ENGINE;
        }
        if (DataManager.Instance.eData.Engines[equipNum].itemID == "gear")
        {
            item.type = ItemType.GEAR;
        }
        if (DataManager.Instance.eData.Engines[equipNum].itemID == "sylinder")
        {
            item.type = ItemType.SYLINDER;
        }

        // The quality enum and colour come from the row's quality string, which holds the Korean
        // label, so these checks work in any system language; an unmatched string leaves both
        // item.quality and the particle colour unchanged.
        if (DataManager.Instance.eData.Engines[equipNum].quality == "일반")
        {
            item.quality = Quality.NORMAL;

            // Sets the start colour of particles emitted from now on; pSystem must be assigned or
            // this line throws.
            this.pSystem.startColor = Color.white;

        }
        if (DataManager.Instance.eData.Engines[equipNum].quality == "고급")
        {
            item.quality = Quality.RARE;
            this.pSystem.startColor = Color.green;

        }
        if (DataManager.Instance.eData.Engines[equipNum].quality == "희귀")
        {
            item.quality = Quality.EPIC;
            this.pSystem.startColor = Color.magenta;


        }
        if (DataManager.Instance.eData.Engines[equipNum].quality == "전설")
        {
            item.quality = Quality.REGEND;
            this.pSystem.startColor = Color.yellow;


        }
    }

    /// <summary>
    /// 아이템의 등급를 난수를 통해 결정해준다.
    /// </summary>
    void SelectQuality()
    {
        // The int overload of Random.Range excludes its maximum, so this gives 0 to 100 inclusive,
        // 101 equally likely outcomes in all.
        int qualityRandom = Random.Range(0, 101);

        // The bands give quality 1 for 0–15 (16 of 101), 2 for 16–40 (25), 3 for 41–70 (30) and 4
        // for 71–100 (30); together they cover every value, so one of them is always chosen.
        if (qualityRandom < 16)
        {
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
        // The upper bound of 101 is never reached, so this band is effectively 71–100.
        if (qualityRandom >= 71 && qualityRandom < 101)
        {
            qualityNum = 4;
        }
    }


    /// <summary>
    /// 결정된 아이템의 등급에 따라 아이템 데이터중 하나를 뽑아준다. 배치 후 불러옴
    /// </summary>
    void EngineSet()
    {
        // Each block needs an exact match on both levels, so only pairs written here select
        // anything; within a block, each quality draws from its own part of the table, roughly
        // indices 0–11 for quality 4 and 3, 15–23 for 2, and 27–35 for 1.
        if (lowLevel == 1 && highLevel == 2)
        {
            // All four qualities use the same 0–2 range for this level pair, so the rolled quality
            // does not change the result here; IndexSet(0, 2) returns 0, 1 or 2.
            if (qualityNum == 4)
            {
                equipNum = IndexSet(0, 2);
            }

            if (qualityNum == 3)
            {
                equipNum = IndexSet(0, 2);
            }

            if (qualityNum == 2)
            {
                equipNum = IndexSet(0, 2);
            }

            if (qualityNum == 1)
            {
                equipNum = IndexSet(0, 2);
            }
        }
        if (lowLevel == 2 && highLevel == 4)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(0, 2);
            }

            if (qualityNum == 3)
            {
                equipNum = IndexSet(0, 2);
            }

            if (qualityNum == 2)
            {
                equipNum = IndexSet(0, 2);
            }

            if (qualityNum == 1)
            {
                equipNum = IndexSet(0, 2);
            }
        }
        if (lowLevel == 4 && highLevel == 6)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(0, 2);
            }

            if (qualityNum == 3)
            {
                // A range whose first and last are equal always returns that index, so a quality 3
                // roll at levels 4–6 always yields row 3; the other fixed cases in this method
                // work the same way.
                equipNum = IndexSet(3, 3); //고정
            }

            if (qualityNum == 2)
            {
                equipNum = IndexSet(15, 15); //고정
            }

            if (qualityNum == 1)
            {
                equipNum = IndexSet(27, 27); //고정
            }
        }
        if (lowLevel == 6 && highLevel == 8)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(3, 3); //고정
            }

            if (qualityNum == 3)
            {
                // From this pair on, quality 4 and quality 3 start sharing indices; for example,
                // at levels 6–8 quality 4 always gets 3, while quality 3 gets 3 or 4.
                equipNum = IndexSet(3, 4);
            }

            if (qualityNum == 2)
            {
                equipNum = IndexSet(15, 16);
            }

            if (qualityNum == 1)
            {
                equipNum = IndexSet(27, 27);
            }
        }
        if (lowLevel == 8 && highLevel == 10)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(4, 4); //고정
            }

            if (qualityNum == 3)
            {
                equipNum = IndexSet(4, 4); //고정
            }

            if (qualityNum == 2)
            {
                equipNum = IndexSet(15, 16);
            }

            if (qualityNum == 1)
            {
                equipNum = IndexSet(27, 28);
            }
        }
        // The pairs overlap, as 8–10 and 9–11 do here, but they stay separate keys; a generator
        // set to 9 and 10 would match neither and leave equipNum unchanged.
        if (lowLevel == 9 && highLevel == 11)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(4, 4); //고정
            }

            if (qualityNum == 3)
            {
                equipNum = IndexSet(4, 4); //고정
            }

            if (qualityNum == 2)
            {
                equipNum = IndexSet(16, 16); //고정
            }

            if (qualityNum == 1)
            {
                equipNum = IndexSet(28, 29);
            }
        }
        // For a two-value range, IndexSet(4, 5) returns 4 or 5 with equal chance, so at levels
        // 10–12 a quality 4 roll gives row 4 or 5 evenly.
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
                equipNum = IndexSet(16, 17);
            }

            if (qualityNum == 1)
            {
                equipNum = IndexSet(28, 29);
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
                equipNum = IndexSet(16, 17);
            }

            if (qualityNum == 1)
            {
                equipNum = IndexSet(28, 29);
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
                equipNum = IndexSet(16, 17);
            }

            if (qualityNum == 1)
            {
                equipNum = IndexSet(28, 29);
            }
        }
        if (lowLevel == 13 && highLevel == 15)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(5, 5); //고정
            }

            if (qualityNum == 3)
            {
                equipNum = IndexSet(5, 5); //고정
            }

            if (qualityNum == 2)
            {
                equipNum = IndexSet(17, 17); //고정
            }

            if (qualityNum == 1)
            {
                equipNum = IndexSet(29, 29); //고정
            }
        }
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
                equipNum = IndexSet(17, 18);
            }

            if (qualityNum == 1)
            {
                equipNum = IndexSet(29, 30);
            }
        }
        if (lowLevel == 17 && highLevel == 19)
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
                equipNum = IndexSet(17, 18);
            }

            if (qualityNum == 1)
            {
                equipNum = IndexSet(29, 30);
            }
        }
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
                equipNum = IndexSet(18, 19);
            }

            if (qualityNum == 1)
            {
                equipNum = IndexSet(30, 31);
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
                equipNum = IndexSet(18, 19);
            }

            if (qualityNum == 1)
            {
                equipNum = IndexSet(30, 31);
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
                equipNum = IndexSet(18, 19);
            }

            if (qualityNum == 1)
            {
                equipNum = IndexSet(30, 31);
            }
        }
        // Levels 24–26 sit between 23–25 and 25–27, and each quality is fixed to one row here: 7,
        // 7, 19 and 31.
        if (lowLevel == 24 && highLevel == 26)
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
                equipNum = IndexSet(19, 19);
            }

            if (qualityNum == 1)
            {
                equipNum = IndexSet(31, 31);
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
                equipNum = IndexSet(19, 20);
            }

            if (qualityNum == 1)
            {
                equipNum = IndexSet(31, 32);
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
                equipNum = IndexSet(19, 20);
            }

            if (qualityNum == 1)
            {
                equipNum = IndexSet(31, 32);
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
                equipNum = IndexSet(19, 20);
            }

            if (qualityNum == 1)
            {
                equipNum = IndexSet(31, 32);
            }
        }
        // Fixed pairs like this one mark the point where a range's first index moves up by one,
        // for example from 7–8 to 8–8 and then 8–9.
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
                equipNum = IndexSet(20, 20);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(32, 32);
            }
        }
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
                equipNum = IndexSet(20, 21);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(32, 33);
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
                equipNum = IndexSet(20, 21);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(32, 33);
            }
        }
        if (lowLevel == 34 && highLevel == 36)
        {
            if (qualityNum == 4)
            {
                equipNum = IndexSet(9, 9);
            }
            if (qualityNum == 3)
            {
                equipNum = IndexSet(9, 9);
            }
            if (qualityNum == 2)
            {
                equipNum = IndexSet(21, 21);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(33, 33);
            }
        }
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
                equipNum = IndexSet(21, 22);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(33, 34);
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
                equipNum = IndexSet(21, 22);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(33, 34);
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
                equipNum = IndexSet(22, 23);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(34, 35);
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
                equipNum = IndexSet(22, 23);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(34, 35);
            }
        }
        // This is the last pair listed and the only one spanning three levels; any level pair
        // above it or missing from the list skips every block.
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
                equipNum = IndexSet(22, 23);
            }
            if (qualityNum == 1)
            {
                equipNum = IndexSet(34, 35);
            }
        }
    }

    /// <summary>
    /// 주어진 범위 안에서 난수를 뽑는다.
    /// </summary>
    /// <param name="first"></param>
    /// <param name="last"></param>
    /// <returns></returns>
    int IndexSet(int first, int last)
    {
        // Adding 1 to the exclusive maximum of Random.Range makes both ends inclusive:
        // IndexSet(15, 16) returns 15 or 16, and IndexSet(27, 27) returns 27.
        return Random.Range(first, last + 1);
    }
   
    /// <summary>
    /// 다국어 교체 아이템 이름
    /// </summary>
    /// <returns></returns>
    public string MultiLanguageItemName()
    {
        // The initial value is always replaced, since the if, else if and else branches cover
        // every language.
        string text = string.Empty;

        // Korean uses the unsuffixed field, Japanese uses the Jar field and every other system
        // language uses the Eng field.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            text = DataManager.Instance.eData.Engines[equipNum].itemName;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            text = DataManager.Instance.eData.Engines[equipNum].itemNameJar;
        }
        else
        {
            text = DataManager.Instance.eData.Engines[equipNum].itemNameEng;
        }

        return text;
    }

    /// <summary>
    ///  다국어 교체 등급 이름
    /// </summary>
    /// <returns></returns>
    public string MultiLanguageQualityName()
    {
        string text = string.Empty;

        // The Korean branch returns the same quality string that Start compares against the four
        // Korean labels, so on a Korean system the shown quality name matches that key exactly.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            text = DataManager.Instance.eData.Engines[equipNum].quality;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            text = DataManager.Instance.eData.Engines[equipNum].qualityJar;
        }
        else
        {
            text = DataManager.Instance.eData.Engines[equipNum].qualityEng;
        }
        return text;
    }

    /// <summary>
    /// 다국어 교체 옵션들
    /// </summary>
    public void MultiLanguageOptions()
    {
        // Uses the same three-way language choice as the name helpers and fills all five option
        // slots from the same suffix group, so the text of one item never mixes languages.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            item.optionA = DataManager.Instance.eData.Engines[equipNum].optionA;
            item.optionB = DataManager.Instance.eData.Engines[equipNum].optionB;
            item.optionC = DataManager.Instance.eData.Engines[equipNum].optionC;
            item.optionD = DataManager.Instance.eData.Engines[equipNum].optionD;
            item.optionE = DataManager.Instance.eData.Engines[equipNum].optionE;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            item.optionA = DataManager.Instance.eData.Engines[equipNum].optionAJar;
            item.optionB = DataManager.Instance.eData.Engines[equipNum].optionBJar;
            item.optionC = DataManager.Instance.eData.Engines[equipNum].optionCJar;
            item.optionD = DataManager.Instance.eData.Engines[equipNum].optionDJar;
            item.optionE = DataManager.Instance.eData.Engines[equipNum].optionEJar;
        }
        else
        {
            item.optionA = DataManager.Instance.eData.Engines[equipNum].optionAEng;
            item.optionB = DataManager.Instance.eData.Engines[equipNum].optionBEng;
            item.optionC = DataManager.Instance.eData.Engines[equipNum].optionCEng;
            item.optionD = DataManager.Instance.eData.Engines[equipNum].optionDEng;
            item.optionE = DataManager.Instance.eData.Engines[equipNum].optionEEng;
        }
    }

   

}

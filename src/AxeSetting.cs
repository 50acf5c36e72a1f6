/*
 * Rolls a quality tier and an entry index, then copies that entry of
 * DataManager.Instance.eData.Axes into the attached Item. Awake copies the monster level band from
 * a DungonMonsterGenerator found in the scene. Start then calls SelectQuality, which sets
 * qualityNum, and AxeSet, which reads lowLevel, highLevel and qualityNum and sets equipNum through
 * IndexSet. Every later step in Start reads the entry at equipNum. Stats and sprites are copied as
 * they are. Names, quality text and option text come from the column that matches the system
 * language. The item type and quality tier are chosen by comparing the entry's itemID and quality
 * strings, and the tier also sets the start colour of pSystem.
 */
using UnityEngine;

/// <summary>
/// Sets up a dropped weapon or part. A quality tier is rolled, an entry index is picked from
/// eData.Axes by the generator's monster level band, and this item is filled from that entry.
/// </summary>
public class AxeSetting : MonoBehaviour
{

    /// <summary>
    /// Both are overwritten in Awake from the generator, so values set in the inspector never reach
    /// AxeSet. AxeSet compares them as an exact pair, such as 2 and 4, not as a range that contains
    /// a level.
    /// </summary>
    public int lowLevel;
    public int highLevel;
    /// <summary>
    /// Start sets its startColor from the entry's quality string, so it must be assigned in the
    /// inspector whenever the data holds one of the four matched quality strings.
    /// </summary>
    public ParticleSystem pSystem;

    /// <summary>
    /// Only Awake uses it, to read the level band once.
    /// </summary>
    private DungonMonsterGenerator dGenerrator;

    /// <summary>
    /// Start fills this Item in place but never creates it, so it must be assigned before Start
    /// runs. Fields with no matching branch, such as type and quality, keep whatever value it
    /// already held.
    /// </summary>
    public Item item;

    /// <summary>
    /// A tier from 1 to 4, set by SelectQuality. Every roll from 0 to 100 falls into exactly one of
    /// its four ranges, so once Start has run this never keeps its serialized value.
    /// </summary>
    public int qualityNum;
    /// <summary>
    /// Index into eData.Axes. It is shared by AxeSet, every lookup in Start and the MultiLanguage
    /// methods. It must be a valid index for that collection. The highest value AxeSet can produce
    /// is 103, in the 42-45 band.
    /// </summary>
    public int equipNum;



    /// <summary>
    /// Runs before Start on the same object, so the band is in place when AxeSet reads it. The band
    /// is copied once, so a change on the generator after this point does not reach this item.
    /// </summary>
    private void Awake()
    {
        // The generator is found by its scene object name, so that object must exist before this
        // Awake runs, or GetComponent fails.
        dGenerrator = GameObject.Find("DungoenMonsterGenerator").GetComponent<DungonMonsterGenerator>();
        // For a generator with monsterLowLevel 9 and monsterHighLevel 11, AxeSet takes the 9-11
        // branch.
        lowLevel = dGenerrator.monsterLowLevel;
        highLevel = dGenerrator.monsterHighLevel;
    }

    // Use this for initialization
    void Start()
    {
        // Order matters here. SelectQuality must run before AxeSet, and AxeSet must set equipNum
        // before any of the table lookups below.
        SelectQuality();

        AxeSet();

        item.normal = DataManager.Instance.eData.Axes[equipNum].normalImage;
        item.highlight = DataManager.Instance.eData.Axes[equipNum].highlightImage;

        // The name and quality text depend on the system language at the moment Start runs. The
        // quality text is only a label, and item.quality is set separately from the Korean column
        // further down.
        item.itemName = MultiLanguageItemName();
        item.qualityName = MultiLanguageQualityName();
        item.selectItem = DataManager.Instance.eData.Axes[equipNum].selectItem;

        // Writes the five option fields of item directly instead of returning them.
        MultiLanguageOptions();

        // Slot.SwapItems later compares limitLevel with PlayerData.Instance.playerLevel. While the
        // player is below it, the item cannot be moved into GENERIC, SWORD, CANNON, ENGINE, GEAR
        // or SYLINDER slots.
        item.limitLevel = DataManager.Instance.eData.Axes[equipNum].limitLevel;
        item.price = DataManager.Instance.eData.Axes[equipNum].price;
        item.minAttack = DataManager.Instance.eData.Axes[equipNum].minAttack;
        item.maxAttack = DataManager.Instance.eData.Axes[equipNum].maxAttack;
        item.meanAttack = DataManager.Instance.eData.Axes[equipNum].meanAttack;

        // The bonus fields are copied as raw values, and nothing here scales them by the rolled
        // tier.
        item.healthUp = DataManager.Instance.eData.Axes[equipNum].healthUp;
        item.staminaUp = DataManager.Instance.eData.Axes[equipNum].staminaUp;
        item.attackUp = DataManager.Instance.eData.Axes[equipNum].attackUp;
        item.defenceUp = DataManager.Instance.eData.Axes[equipNum].defenceUp;
        item.comboUp = DataManager.Instance.eData.Axes[equipNum].comboUp;
        item.isSkill = DataManager.Instance.eData.Axes[equipNum].isSkill;
        item.criticalUp = DataManager.Instance.eData.Axes[equipNum].criticalUp;
        item.sturnUp = DataManager.Instance.eData.Axes[equipNum].sturnUp;


        item.boomAttackUp = DataManager.Instance.eData.Axes[equipNum].boomAttackUp;
        item.maxBulletUp = DataManager.Instance.eData.Axes[equipNum].maxBulletUp;
        item.maxBoomUp = DataManager.Instance.eData.Axes[equipNum].maxBoomUp;
        item.speedUp = DataManager.Instance.eData.Axes[equipNum].speedUp;
        item.longAttackSpeedUp = DataManager.Instance.eData.Axes[equipNum].longAttackSpeedUp;
        item.hillKitUp = DataManager.Instance.eData.Axes[equipNum].hillKitUp;


        // maxSize caps how many of this item one Slot stacks. Slot.IsAvailable is true only while
        // the stack count is below it, so a maxSize of 1 means no stacking.
        item.maxSize = DataManager.Instance.eData.Axes[equipNum].maxSize;
        // The image fields are used as Resources paths. A wrong path leaves the sprite null.
        item.spriteNeutral = Resources.Load(DataManager.Instance.eData.Axes[equipNum].normalImage, typeof(Sprite)) as Sprite;
        // The highlighted sprite is the one Slot.ChangeSprite puts into the button's
        // highlightedSprite state, so it shows on hover.
        item.spriteHighlighted = Resources.Load(DataManager.Instance.eData.Axes[equipNum].highlightImage, typeof(Sprite)) as Sprite;
        item.normal = DataManager.Instance.eData.Axes[equipNum].normalImage;
        item.highlight = DataManager.Instance.eData.Axes[equipNum].highlightImage;

        // The item type comes from the entry's itemID string. An ID not listed here leaves the
        // type as it was.
        if (DataManager.Instance.eData.Axes[equipNum].itemID == "sword") {
            // These are separate ifs on distinct strings, so at most one of them matches.
            // Slot.SwapItems later treats AXE and MACE as SWORD when it matches slot types.
            item.type = ItemType.SWORD;
        }
        if(DataManager.Instance.eData.Axes[equipNum].itemID == "axe")
        {
            item.type = ItemType.AXE;
        }
        if(DataManager.Instance.eData.Axes[equipNum].itemID == "mace")
        {
            item.type = ItemType.MACE;
        }
        if (DataManager.Instance.eData.Axes[equipNum].itemID == "connon")
        {
            // The data ID for this type is spelled connon. The == comparison is exact and case
            // sensitive, so the data must use that exact spelling.
            item.type = ItemType.CANNON;
        }
        if (DataManager.Instance.eData.Axes[equipNum].itemID == "engine")
        {
            item.type = ItemType.ENGINE;
        }
        if (DataManager.Instance.eData.Axes[equipNum].itemID == "gear")
        {
            item.type = ItemType.GEAR;
        }
        if (DataManager.Instance.eData.Axes[equipNum].itemID == "sylinder")
        {
            item.type = ItemType.SYLINDER;
        }



        // Quality is keyed on the Korean quality text in the data, whatever the device language.
        // The particle colour follows the tier. An unmatched string leaves both unchanged.
        if ( DataManager.Instance.eData.Axes[equipNum].quality == "일반")
        {
            // startColor affects only particles emitted after this point. Particles already alive
            // keep their colour.
            item.quality = Quality.NORMAL;
            pSystem.startColor = Color.white;
        }
        if(DataManager.Instance.eData.Axes[equipNum].quality == "고급")
        {
            item.quality = Quality.RARE;
            pSystem.startColor = Color.green;
        }
        if (DataManager.Instance.eData.Axes[equipNum].quality == "희귀")
        {
            item.quality = Quality.EPIC;
            pSystem.startColor = Color.magenta;
        }
        if (DataManager.Instance.eData.Axes[equipNum].quality == "전설")
        {
            item.quality = Quality.REGEND;
            pSystem.startColor = Color.yellow;
        }
    }




    // 무기 몬스터 테이블
    #region
    private void SelectQuality()
    {
        // The roll covers 0 to 100 inclusive, which is 101 values. The tiers get 16, 25, 30 and 30
        // of them: 0-15 gives 1, 16-40 gives 2, 41-70 gives 3 and 71-100 gives 4.
        int qualityRandom = Random.Range(0, 101);
        // For example, a roll of 15 gives tier 1 and a roll of 16 gives tier 2. The checks are
        // separate ifs, but their ranges do not overlap, so exactly one assignment runs.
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
        // The upper test qualityRandom < 101 always holds, because the int overload of
        // Random.Range never returns its maximum.
        if (qualityRandom >= 71 && qualityRandom < 101)
        {
            qualityNum = 4;
        }
    }





    /// <summary>
    /// Only the exact low and high pairs below are handled. Any other level band leaves equipNum at
    /// its serialized value, 0 by default. The 9-11 and 10-12 bands use the same table.
    /// </summary>
    private void AxeSet()
    {
        // 1레벨 몬스터
        // 1 ~ 2 레벨
        if (lowLevel == 1 && highLevel == 2)
        {

            // The band pairs are distinct, so at most one outer branch matches. Because qualityNum
            // is 1 to 4, exactly one inner if then runs.
            if (qualityNum == 4)
            {
                // Tier 4 at levels 1-2 can land on indices 0 through 3, a wider range than the
                // other tiers.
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

        // 2 ~ 4 레벨
        if (lowLevel == 2 && highLevel == 4)
        {

            if (qualityNum == 4)
            {
                // In the 2-4 band every tier draws from the same indices, 4 to 6, so the tier roll
                // makes no difference here.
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

        // 4 ~ 6 레벨
        if (lowLevel == 4 && highLevel == 6)
        {
      
            if (qualityNum == 4)
            {
                // IndexSet(7, 7) calls Random.Range(7, 8), which can only return 7, so every tier
                // in the 4-6 band yields entry 7.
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

        // 6 ~ 8 레벨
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


        // 8 ~ 10 레벨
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


        // 9 ~ 11 레벨
        if (lowLevel == 9 && highLevel == 11)
        {
    
            if (qualityNum == 4)
            {
                // Here tier 4 stays in the low index range, while tiers 3 and 2 give entry 37 and
                // tier 1 gives entry 93.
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


        // 10 ~ 12 레벨
        if (lowLevel == 10 && highLevel == 12)
        {
       
            if (qualityNum == 4)
            {
                // Every tier makes the same choice as in the 9-11 band.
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

        // 11 ~ 13 레벨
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


        // 12 ~ 14 레벨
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



        // 13 ~ 15 레벨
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



        // 15 ~ 17 레벨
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
                    // In the 15-17 band, tiers 2 and 1 both give entry 66.
                    equipNum = IndexSet(66, 66);
                }
            }
       


        // 17 ~ 19 레벨 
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
                // From the 17-19 band, tier 1 gives entry 94, which stays in use through the 21-23
                // band.
                equipNum = IndexSet(94, 94);
            }
        }



        // 19 ~ 21 레벨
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
       


        // 21 ~ 23 레벨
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



        // 23 ~ 25 레벨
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



        // 24 ~ 26 레벨
        if (lowLevel == 24 && highLevel == 26)
        {
    
            // Every tier makes the same choice as in the 23-25 band.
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



        // 25 ~ 27 레벨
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
                    // IndexSet(95, 96) gives 95 or 96, with the same chance for each.
                    equipNum = IndexSet(95, 96);
                }
            }
       


        // 26 ~ 28 레벨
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



        // 27 ~ 29 레벨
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



        // 28 ~ 30 레벨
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



        // 30 ~ 32 레벨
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



        // 32 ~ 34 레벨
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



        // 34 ~ 36 레벨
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



        // 36 ~ 38 레벨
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



        // 38 ~ 40 레벨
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
                // IndexSet(99, 100) calls Random.Range(99, 101), so the result is entry 99 or 100.
                equipNum = IndexSet(99, 100);
            }
        }



        // 40 ~ 42 레벨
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



        // 41 ~ 43 레벨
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



        // 42 ~ 45 레벨
        if (lowLevel == 42 && highLevel == 45)
        {

            if (qualityNum == 4)
            {
                // The 42-45 band repeats the tier 4 and tier 3 choices of the 40-42 and 41-43
                // bands.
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
                // Entry 103 is the highest index any branch uses, so eData.Axes needs at least 104
                // entries for this branch to resolve.
                equipNum = IndexSet(101, 103);
            }
        }




    }


    /// <summary>
    /// Returns an index from first to last inclusive. The +1 is needed because Random.Range with
    /// ints excludes the maximum. IndexSet(4, 6) returns 4, 5 or 6.
    /// </summary>
    private int IndexSet(int first, int last)
    {
        // Random.Range with two ints returns a value from the first argument up to, but not
        // including, the second. The + 1 makes last reachable. When first equals last, the result
        // is always first.
        return Random.Range(first, last + 1);
    }
    #endregion




    /// <summary>
    /// Korean and Japanese get their own columns. Every other system language falls back to the
    /// English name.
    /// </summary>
    public string MultiLanguageItemName()
    {
        // The empty starting value is always replaced, because the final else covers every
        // language not handled above.
        string itemName = string.Empty;
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            // The Korean branch reads the column that has no suffix.
            itemName = DataManager.Instance.eData.Axes[equipNum].itemName;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            // The Japanese branch reads the Jar-suffixed column.
            itemName = DataManager.Instance.eData.Axes[equipNum].itemNameJar;
        }
        else
        {
            itemName = DataManager.Instance.eData.Axes[equipNum].itemNameEng;

        }

        return itemName;
    }



    /// <summary>
    /// Picks the quality label by the same language rule as MultiLanguageItemName. The Korean label
    /// is the quality field itself, which is the same string Start compares to choose item.quality.
    /// </summary>
    public string MultiLanguageQualityName()
    {
        string qualityName = string.Empty;
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            qualityName = DataManager.Instance.eData.Axes[equipNum].quality;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            qualityName = DataManager.Instance.eData.Axes[equipNum].qualityJar;
        }
        else
        {
            qualityName = DataManager.Instance.eData.Axes[equipNum].qualityEng;

        }

        return qualityName;
    }





    /// <summary>
    /// Fills the five option texts from the same language columns as the name. The English set is
    /// the default.
    /// </summary>
    public void MultiLanguageOptions()
    {
        // Korean again uses the unsuffixed columns, Japanese the Jar ones and any other language
        // the Eng ones. Each branch writes all five fields, so no option keeps an older value.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            item.optionA = DataManager.Instance.eData.Axes[equipNum].optionA;
            item.optionB = DataManager.Instance.eData.Axes[equipNum].optionB;
            item.optionC = DataManager.Instance.eData.Axes[equipNum].optionC;
            item.optionD = DataManager.Instance.eData.Axes[equipNum].optionD;
            item.optionE = DataManager.Instance.eData.Axes[equipNum].optionE;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            item.optionA = DataManager.Instance.eData.Axes[equipNum].optionAJar;
            item.optionB = DataManager.Instance.eData.Axes[equipNum].optionBJar;
            item.optionC = DataManager.Instance.eData.Axes[equipNum].optionCJar;
            item.optionD = DataManager.Instance.eData.Axes[equipNum].optionDJar;
            item.optionE = DataManager.Instance.eData.Axes[equipNum].optionEJar;
        }
        else
        {
            item.optionA = DataManager.Instance.eData.Axes[equipNum].optionAEng;
            item.optionB = DataManager.Instance.eData.Axes[equipNum].optionBEng;
            item.optionC = DataManager.Instance.eData.Axes[equipNum].optionCEng;
            item.optionD = DataManager.Instance.eData.Axes[equipNum].optionDEng;
            item.optionE = DataManager.Instance.eData.Axes[equipNum].optionEEng;
        }
    }

}

/*
 * Picks a random weapon for the tutorial stage and copies its entry from
 * DataManager.Instance.eData.Swords into the attached Item. Start runs SelectQuality, then
 * SwordSet, then reads every field at index equipNum. Name, quality name and option text follow
 * Application.systemLanguage. The entry's quality string also sets the particle start colour.
 */
using System.Collections.Generic;
using UnityEngine;

// A Sword class that Equip setting script in Tutorial Stage

public class TutorialWeapon : MonoBehaviour {
  

    /// <summary>
    /// Awake sets both bounds to 1 and 2 before Start, so any Inspector value is replaced and
    /// SwordSet always takes its single branch.
    /// </summary>
    public int lowLevel;
    public int highLevel;       //for Set Sword level range

    public ParticleSystem pSystem;  //Weapon's Particle
    public Item item;           //Weapon Info

    /// <summary>
    /// Holds 1 to 4 once SelectQuality has run. Only SwordSet reads it.
    /// </summary>
    public int qualityNum;      //Quality 
    /// <summary>
    /// Index into eData.Swords. Every later read in Start and the MultiLanguage methods uses it, so
    /// it must be set before them.
    /// </summary>
    public int equipNum;        //Quality에 따른 무기 리스트 index
    // Use this for initialization
    private void Awake()
    {
        lowLevel = 1;
        highLevel = 2;
    }
    /// <summary>
    /// SelectQuality must run before SwordSet, because SwordSet branches on qualityNum. SwordSet
    /// must run before any Swords[equipNum] read. Otherwise equipNum keeps its serialized value and
    /// a different entry is copied.
    /// </summary>
    private void Start()
    {   

        SelectQuality();    //설치된 레어에 따른 범위 내 품질 선택
        SwordSet();         //품질 내에서 설치된 검 정보에 따라 설치

        //Weapon Info Data Update
        item.normal = DataManager.Instance.eData.Swords[equipNum].normalImage;
        item.highlight = DataManager.Instance.eData.Swords[equipNum].highlightImage;
        // Both helpers read equipNum directly. They return the Korean, Jar or Eng variant from the
        // same entry.
        item.itemName = MultiLanguageItemName();
        item.qualityName = MultiLanguageQualityName();
        item.selectItem = DataManager.Instance.eData.Swords[equipNum].selectItem;
        // Writes optionA to optionE on item itself instead of returning a value.
        MultiLanguageOptions();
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


        // Resources.Load takes the stored image names as paths under a Resources folder. If no
        // asset matches, or it is not a Sprite, the as cast leaves the sprite null.
        item.spriteNeutral = Resources.Load(DataManager.Instance.eData.Swords[equipNum].normalImage,
                typeof(Sprite)) as Sprite;                                   //아이콘 이미지 할당
        item.spriteHighlighted = Resources.Load(DataManager.Instance.eData.Swords[equipNum].highlightImage,
          typeof(Sprite)) as Sprite;
        item.normal = DataManager.Instance.eData.Swords[equipNum].normalImage;                              //아이콘 이미지 이름 전달
        item.highlight = DataManager.Instance.eData.Swords[equipNum].highlightImage;


        // Each itemID test is an exact, case-sensitive match and the tests are independent. If no
        // string matches, item.type keeps its previous value. The strings must match the data
        // exactly, including "connon" and "sylinder".
        if (DataManager.Instance.eData.Swords[equipNum].itemID == "sword")
        {
            item.type = ItemType.SWORD;
        }
        if (DataManager.Instance.eData.Swords[equipNum].itemID == "axe")
        {
            item.type = ItemType.AXE;
        }
        if (DataManager.Instance.eData.Swords[equipNum].itemID == "mace")
        {
            item.type = ItemType.MACE;
        }
        if (DataManager.Instance.eData.Swords[equipNum].itemID == "connon")
        {
            item.type = ItemType.CANNON;
        }
        if (DataManager.Instance.eData.Swords[equipNum].itemID == "engine")
        {
            item.type = ItemType.ENGINE;
        }
        if (DataManager.Instance.eData.Swords[equipNum].itemID == "gear")
        {
            item.type = ItemType.GEAR;
        }
        if (DataManager.Instance.eData.Swords[equipNum].itemID == "sylinder")
        {
            item.type = ItemType.SYLINDER;
        }


        //Weapon의 Quality에 따른 파티클 색
        if (DataManager.Instance.eData.Swords[equipNum].quality == "일반")
        {
            // The comparison always uses the Korean quality field, whatever the system language.
            // If none of the four strings match, item.quality and the particle colour stay
            // unchanged.
            item.quality = Quality.NORMAL;
            pSystem.startColor = Color.white;
        }
        if (DataManager.Instance.eData.Swords[equipNum].quality == "고급")
        {
            item.quality = Quality.RARE;
            pSystem.startColor = Color.green;
        }
        if (DataManager.Instance.eData.Swords[equipNum].quality == "희귀")
        {
            item.quality = Quality.EPIC;
            pSystem.startColor = Color.magenta;
        }
        if (DataManager.Instance.eData.Swords[equipNum].quality == "전설")
        {
            item.quality = Quality.REGEND;
            pSystem.startColor = Color.yellow;
        }
    }

    private void SelectQuality()
    {   //Rare에 따른 품질 선택
        // The integer overload excludes 101, so qualityRandom is 0 to 100, which is 101 outcomes. Later
        // checks overwrite earlier ones where the ranges meet. qualityRandom 15 ends as 3 and qualityRandom 50 ends
        // as 4. Tier 1 covers 0 to 4 (5/101), tier 2 covers 5 to 14 (10/101), tier 3 covers 15 to
        // 49 (35/101) and tier 4 covers 50 to 100 (51/101).
        int qualityRandom = Random.Range(0, 101);
        if (qualityRandom < 5)
        {
            qualityNum = 1;
        }
        if (qualityRandom >= 5 && qualityRandom < 16)
        {
            qualityNum = 2;
        }
        if (qualityRandom >= 15 && qualityRandom < 51)
        {
            qualityNum = 3;
        }
        if (qualityRandom >= 50 && qualityRandom < 101)
        {
            qualityNum = 4;
        }
    }
    private void SwordSet()
    {   //레벨과 품질에 따른 List 인덱스에 대한 랜덤 선택
        // Because Awake fixes the levels at 1 and 2, this is the only reachable branch. Any other
        // pair would skip every assignment and leave equipNum unchanged.
        if (lowLevel == 1 && highLevel == 2)
        { //1 stage
            if (qualityNum == 4)
            { //legend
                // All four quality branches use the same range, so equipNum ends as 0 or 1
                // whatever the quality. eData.Swords needs at least two entries.
                equipNum = IndexSet(0, 1);          
            }
            if (qualityNum == 3)
            { //unique
                equipNum = IndexSet(0, 1);
            }
            if (qualityNum == 2)
            { //rare
                equipNum = IndexSet(0, 1);
            }
            if (qualityNum == 1)
            { //normal
                equipNum = IndexSet(0, 1);
            }
        }
    }
    private int IndexSet(int first, int last)
    {
        // The integer Random.Range excludes its upper bound, so the + 1 makes last inclusive.
        // IndexSet(0, 1) calls Random.Range(0, 2) and returns 0 or 1. If last < first, Unity's
        // integer Range does not throw.
        return Random.Range(first, last + 1);
    }
   
    public string MultiLanguageItemName()
    {
        string itemName = string.Empty;
        // Only Korean and Japanese are matched. Every other system language, unknown included,
        // gets the itemNameEng field.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            itemName = DataManager.Instance.eData.Swords[equipNum].itemName;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            itemName = DataManager.Instance.eData.Swords[equipNum].itemNameJar;
        }
        else
        {
            itemName = DataManager.Instance.eData.Swords[equipNum].itemNameEng;
        }
        return itemName;
    }
    public string MultiLanguageQualityName()
    {
        // Starts empty, but every branch assigns it, so the returned value comes from the data
        // entry.
        string qualityName = string.Empty;
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            // For Korean this is the same quality string that Start compares. Renaming it in the
            // data changes both the label and the quality match.
            qualityName = DataManager.Instance.eData.Swords[equipNum].quality;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            qualityName = DataManager.Instance.eData.Swords[equipNum].qualityJar;
        }
        else
        {
            qualityName = DataManager.Instance.eData.Swords[equipNum].qualityEng;
        }
        return qualityName;
    }
    public void MultiLanguageOptions()
    {
        // Uses the same three-way language split as the name helpers, so option text always
        // matches the name language. It writes five fields together, and the data entry must
        // contain every suffixed variant of the options.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            item.optionA = DataManager.Instance.eData.Swords[equipNum].optionA;
            item.optionB = DataManager.Instance.eData.Swords[equipNum].optionB;
            item.optionC = DataManager.Instance.eData.Swords[equipNum].optionC;
            item.optionD = DataManager.Instance.eData.Swords[equipNum].optionD;
            item.optionE = DataManager.Instance.eData.Swords[equipNum].optionE;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            item.optionA = DataManager.Instance.eData.Swords[equipNum].optionAJar;
            item.optionB = DataManager.Instance.eData.Swords[equipNum].optionBJar;
            item.optionC = DataManager.Instance.eData.Swords[equipNum].optionCJar;
            item.optionD = DataManager.Instance.eData.Swords[equipNum].optionDJar;
            item.optionE = DataManager.Instance.eData.Swords[equipNum].optionEJar;
        }
        else
        {
            item.optionA = DataManager.Instance.eData.Swords[equipNum].optionAEng;
            item.optionB = DataManager.Instance.eData.Swords[equipNum].optionBEng;
            item.optionC = DataManager.Instance.eData.Swords[equipNum].optionCEng;
            item.optionD = DataManager.Instance.eData.Swords[equipNum].optionDEng;
            item.optionE = DataManager.Instance.eData.Swords[equipNum].optionEEng;
        }
    }
}

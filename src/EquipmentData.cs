/*
 * Holds game tables as a ScriptableObject asset: each nested [Serializable] class is one row shape
 * and each public List field is a table of such rows. Unity saves the lists' public fields inside
 * the asset, so the values are edited there rather than in code. There are no methods; callers
 * index the lists directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentData : ScriptableObject
{
    /// <summary>
    /// Item is the row shape shared by all seven equipment lists (Swords through Sylinder); without
    /// [Serializable] Unity would neither save these rows nor show them in the Inspector.
    /// </summary>
    [System.Serializable]
    public class Item
    {
        public int limitLevel;
        public string quality;
        public string selectItem;
        public string itemName;
        public int price;
        public int minAttack;
        public int maxAttack;
        public int meanAttack;
        public int healthUp;
        public int staminaUp;
        public int attackUp;
        public int defenceUp;
        public int comboUp;
        public int isSkill;
        public int criticalUp;
        public int sturnUp;
        public int boomAttackUp;
        public int maxBulletUp;
        public int maxBoomUp;
        public int speedUp;
        public int longAttackSpeedUp;
        public int hillKitUp;
        public string optionA;
        public string optionB;
        public string optionC;
        public string optionD;
        public string optionE;
        public string itemID;
        public string normalImage;
        public string highlightImage;
        public int maxSize;       

        /// <summary>
        /// The Eng and Jar fields parallel itemName, quality and optionA to optionE one for one, so
        /// adding a display text field means adding both variants as well.
        /// </summary>
        public string itemNameEng;
        public string itemNameJar;
        public string qualityEng;
        public string qualityJar;
        public string optionAEng;
        public string optionBEng;
        public string optionCEng;
        public string optionDEng;
        public string optionEEng;
        public string optionAJar;
        public string optionBJar;
        public string optionCJar;
        public string optionDJar;
        public string optionEJar;
    }

    /// <summary>
    /// PlayerState rows carry their own level field, so a reader cannot assume a row's list index
    /// equals its level unless the asset is filled that way.
    /// </summary>
    [System.Serializable]
    public class PlayerState
    {
        public int level;
        public int ext;
        public int health;
        public int stamina;
        public int attack;
        public int defence;
        public int boomAttack;
        public int critical;
        public int combo;
        public int sturn;
        public int skill;
        public int hillKit;
        public int maxBoom;
        public int maxBullet;       
    }

    /// <summary>
    /// QuestList and GuideList have the same fields in the same order with quest and guide
    /// prefixes, except that GuideList keeps the name questId.
    /// </summary>
    [System.Serializable]
    public class QuestList
    {
        public int questCount;
        public string questManager;
        public string questTitle;
        public string questDialog;
        public string questItemName;
        public string questId;
        public int questExp;
        public int questGold;
        public int questGem;
        public int questTicket;
        public int questHillKit;
        public int questBoom;
        public int questOil;
        public int questPoint;
        public int questKey;
        public int questLevel;
        public int questPosition;
        public int questSave;
        public string questArea;
        public string questDialogEng;
        public string questDialogJar;
        public string questTitleEng;
        public string questTitleJar;
        public string questItemEng;
        public string questItemJar;
        public string questAreaEng;
        public string questAreaJar;
    }

    [System.Serializable]
    public class MonsterList
    {
        public int monsterBaseHp;
    }

    /// <summary>
    /// Lookups by index, as in GetCoinProcess.MultiLanguage, select a row by list position, not by
    /// languageNumber; that method reads korLanguage on Korean systems, jarLanguage on Japanese
    /// ones and engLanguage otherwise.
    /// </summary>
    [System.Serializable]
    public class LanguageList
    {
        public int languageNumber;
        public string korLanguage;
        public string engLanguage;
        public string jarLanguage;
    }

    [System.Serializable]
    public class GuideList
    {
        public int guideCount;
        public string guideManager;
        public string guideTitle;
        public string guideDialog;
        public string guideItemName;
        public string questId;
        public int guideExp;
        public int guideGold;
        public int guideGem;
        public int guideTicket;
        public int guideHillKit;
        public int guideBoom;
        public int guideOil;
        public int guidePoint;
        public int guideKey;
        public int guideLevel;
        public int guidePosition;
        public int guideSave;
        public string guideArea;
        public string guideDialogEng;
        public string guideDialogJar;
        public string guideTitleEng;
        public string guideTitleJar;
        public string guideItemEng;
        public string guideItemJar;
        public string guideAreaEng;
        public string guideAreaJar;
    }
    
    /// <summary>
    /// IndiGameNumberList, PlusGameNumberList and ZziGameNumberList hold an index plus ten, five
    /// and one string slots respectively; the slots are fixed fields, so a row cannot hold more
    /// without a new field.
    /// </summary>
    [System.Serializable]
    public class IndiGameNumberList
    {
        public int indicouponIndex;
        public string indiGameSirial01;
        public string indiGameSirial02;
        public string indiGameSirial03;
        public string indiGameSirial04;
        public string indiGameSirial05;
        public string indiGameSirial06;
        public string indiGameSirial07;
        public string indiGameSirial08;
        public string indiGameSirial09;
        public string indiGameSirial10;
    }

    [System.Serializable]
    public class PlusGameNumberList
    {
        public int pluscouponIndex;
        public string plusGameSirial01;
        public string plusGameSirial02;
        public string plusGameSirial03;
        public string plusGameSirial04;
        public string plusGameSirial05;
    }

    [System.Serializable]
    public class ZziGameNumberList
    {
        public int zzicouponIndex;
        public string zziGameSirial;
    }

    /// <summary>
    /// Every list starts empty rather than null, so a newly created asset can be read without null
    /// checks, though indexing an empty list still throws.
    /// </summary>
    public List<Item> Swords = new List<Item>();
    public List<Item> Axes = new List<Item>();
    public List<Item> Maces = new List<Item>();
    public List<Item> Cannons = new List<Item>();
    public List<Item> Engines = new List<Item>();
    public List<Item> Gears = new List<Item>();
    public List<Item> Sylinder = new List<Item>();
    /// <summary>
    /// Within this class the name PlayerData means this list, not the PlayerData type other scripts
    /// reach through PlayerData.Instance, so code added here must write global::PlayerData to reach
    /// that type.
    /// </summary>
    public List<PlayerState> PlayerData = new List<PlayerState>();
    public List<QuestList> QuestData = new List<QuestList>();
    public List<MonsterList> MonsterData = new List<MonsterList>();
    public List<LanguageList> LanguageData = new List<LanguageList>();
    public List<GuideList> GuideData = new List<GuideList>();
    public List<IndiGameNumberList> IndiGameData = new List<IndiGameNumberList>();
    public List<PlusGameNumberList> PlusGameData = new List<PlusGameNumberList>();
    public List<ZziGameNumberList> ZziGameData = new List<ZziGameNumberList>();
}

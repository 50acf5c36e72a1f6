/*
 * Copies the player's progress between the PlayerData singleton and Unity's stored preference
 * keys, in both directions. A DataManager placed in a scene makes itself the one surviving
 * instance and loads an EquipmentData asset; Save reads that asset's quest table. Save writes most
 * values through PlayerPrefs and some, such as level, gold, points, experience, most gems, kits,
 * high score and robot purchases, through ZPlayerPrefs, which it initializes first. Load reads
 * each key back through the same class, then rebuilds base stats from the selected robot and
 * totals as base plus upgrade. The dungeon-completion array is stored as one dash-joined string.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Scene component that owns the shared EquipmentData asset and holds the static Save and Load
/// routines. Only the first instance to run Awake survives, so every later copy removes itself.
/// </summary>
public class DataManager : MonoBehaviour {

    /// <summary>
    /// Game data asset that Awake fills from Resources. Save indexes its QuestData by the player's
    /// quest level, so it must be loaded before Save runs.
    /// </summary>
    public EquipmentData eData;

    /// <summary>
    /// Backing field for Instance. Awake sets it once and nothing in this class clears it.
    /// </summary>
    private static DataManager _instance;

    /// <summary>
    /// Null until the first DataManager's Awake has run. Save dereferences it without a check, so
    /// calling Save before that throws.
    /// </summary>
    public static DataManager Instance
    {
        get { return _instance; }
    }
    void Awake()
    {
        // 없다면
        if(_instance ==null)
        {
            // The first instance claims the slot before anything else. Any DataManager that wakes
            // later sees a non-null value and takes the else branch.
            _instance = this;
            // The path is relative to a Resources folder. The 'as' cast yields null if the asset
            // is missing or is not an EquipmentData, and then Save's quest lookup fails.
            eData = Resources.Load("Data/GameData") as EquipmentData; 
            // Keeps this object alive across scene loads, so Instance and eData stay valid for
            // Save in later scenes.
            DontDestroyOnLoad(this);
        }
        // 이미 있다면
        else
        {
            // Destroys the whole GameObject of the duplicate, not just this component, so the
            // first instance and its eData stay the only ones in use.
            Destroy(gameObject);
        }
    }
	// Use this for initialization
	void Start () {
      
	}
	/// <summary>
	/// Static, so callers need no reference to a DataManager, but it requires PlayerData.Instance
	/// to exist. DataManager.Instance must also be set with eData loaded. Every key written here
	/// has a matching read in Load with the same key string, class and value type. A key added or
	/// renamed on one side only will not round-trip.
	/// </summary>
	public static void Save()
    {
        // These first three keys go through plain PlayerPrefs, so they do not depend on the
        // ZPlayerPrefs initialization that follows.
        PlayerPrefs.SetInt("getPoint", PlayerData.Instance.getPoint);
        PlayerPrefs.SetInt("getChip", PlayerData.Instance.getChip);
        PlayerPrefs.SetInt("getKit", PlayerData.Instance.getKit);

        // Runs before the first ZPlayerPrefs call below. Load passes the same two arguments before
        // its own ZPlayerPrefs reads, and the two calls should stay identical, since Load reads
        // back what Save wrote through this class.
        ZPlayerPrefs.Initialize("YOUR_PASSWORD", "YOUR_SALT");

        PlayerPrefs.SetString("melee", PlayerData.Instance.meleeName);
        PlayerPrefs.SetString("cannon", PlayerData.Instance.cannonName);

        PlayerPrefs.SetInt("gameStateCheckNum", PlayerData.Instance.gameStateCheckNum);
        PlayerPrefs.SetInt("robotSelect", PlayerData.Instance.robotSelect);
        PlayerPrefs.SetString("playerName", PlayerData.Instance.playerName);
        // From here on, values are split between the two classes key by key. Whichever class
        // writes a key, Load must read that key with the same class. Note the key "PlayerGold" is
        // capitalized unlike the field, and Load uses that exact spelling.
        ZPlayerPrefs.SetInt("playerLevel", PlayerData.Instance.playerLevel);
        ZPlayerPrefs.SetInt("PlayerGold", PlayerData.Instance.playerGold);
        PlayerPrefs.SetInt("playerChip", PlayerData.Instance.playerChip);
        ZPlayerPrefs.SetInt("playerPoint", PlayerData.Instance.playerPoint);
        PlayerPrefs.SetInt("merchantCount", PlayerData.Instance.merchantCount);
        PlayerPrefs.SetInt("firstStart", PlayerData.Instance.firstStart);

        PlayerPrefs.SetInt("cardhelpwindow", PlayerData.Instance.cardhelpwindow);
        PlayerPrefs.SetInt("puzzlehelpwindow", PlayerData.Instance.puzzlehelpwindow);
   
        PlayerPrefs.SetInt("miniGameCount", PlayerData.Instance.miniGameCount);
        PlayerPrefs.SetInt("chipshopCount", PlayerData.Instance.chipshopCount);

        PlayerPrefs.SetInt("guideQuestCount", PlayerData.Instance.guideQuestCount);

        PlayerPrefs.SetInt("guideCount", PlayerData.Instance.guideCount);

        // Stored as a float, as are upSpeed, loseCount and winCount. Load reads these four with
        // GetFloat, and the matching getter type must be kept.
        PlayerPrefs.SetFloat("currentStamina", PlayerData.Instance.currentStamina);
        ZPlayerPrefs.SetInt("currentExp", PlayerData.Instance.currentExp);
        PlayerPrefs.SetInt("currentBoomEx", PlayerData.Instance.currentBoomEx);
        PlayerPrefs.SetInt("currentBulletEx", PlayerData.Instance.currentBulletEx);
        PlayerPrefs.SetInt("currentHillKitEx", PlayerData.Instance.currentHillKitEx);

        PlayerPrefs.SetInt("upHealth", PlayerData.Instance.upHealth);
        PlayerPrefs.SetInt("upStamina", PlayerData.Instance.upStamina);
        PlayerPrefs.SetInt("upAttack", PlayerData.Instance.upAttack);
        PlayerPrefs.SetInt("upDefence", PlayerData.Instance.upDefence);
        PlayerPrefs.SetFloat("upSpeed", PlayerData.Instance.upSpeed);
        PlayerPrefs.SetInt("upHillKit", PlayerData.Instance.upHillKit);
        PlayerPrefs.SetInt("upBoomAttack", PlayerData.Instance.upBoomAttack);
        PlayerPrefs.SetInt("upMaxBoom", PlayerData.Instance.upMaxBoom);
        PlayerPrefs.SetInt("upMaxBullet", PlayerData.Instance.upMaxBullet);
        PlayerPrefs.SetInt("upCombo", PlayerData.Instance.upCombo);

        PlayerPrefs.SetInt("healthLevel", PlayerData.Instance.healthLevel);
        PlayerPrefs.SetInt("staminaLevel", PlayerData.Instance.staminaLevel);
        PlayerPrefs.SetInt("attackLevel", PlayerData.Instance.attackLevel);
        PlayerPrefs.SetInt("defenceLevel", PlayerData.Instance.defenceLevel);
        PlayerPrefs.SetInt("speedLevel", PlayerData.Instance.speedLevel);
        PlayerPrefs.SetInt("hillkitLevel", PlayerData.Instance.hillkitLevel);
        PlayerPrefs.SetInt("boomattackLevel", PlayerData.Instance.boomattackLevel);
        PlayerPrefs.SetInt("maxbulletLevel", PlayerData.Instance.maxbulletLevel);
        PlayerPrefs.SetInt("maxboomLevel", PlayerData.Instance.maxboomLevel);
        PlayerPrefs.SetInt("comboLevel", PlayerData.Instance.comboLevel);

        PlayerPrefs.SetInt("gemTopas", PlayerData.Instance.gemTopas);
        ZPlayerPrefs.SetInt("gemRubby", PlayerData.Instance.gemRubby);
        ZPlayerPrefs.SetInt("gemSapair", PlayerData.Instance.gemSapair);
        ZPlayerPrefs.SetInt("gemEmerald", PlayerData.Instance.gemEmerald);
        ZPlayerPrefs.SetInt("gemDiamond", PlayerData.Instance.gemDiamond);

        PlayerPrefs.SetInt("stuffBone", PlayerData.Instance.stuffBone);
        PlayerPrefs.SetInt("stuffHead", PlayerData.Instance.stuffHead);
        PlayerPrefs.SetInt("stuffRope", PlayerData.Instance.stuffRope);
        PlayerPrefs.SetInt("stuffKettle", PlayerData.Instance.stuffKettle);
        PlayerPrefs.SetInt("stuffBag", PlayerData.Instance.stuffBag);
        PlayerPrefs.SetInt("stuffBoard", PlayerData.Instance.stuffBoard);
        PlayerPrefs.SetInt("stuffBook", PlayerData.Instance.stuffBook);
        PlayerPrefs.SetInt("stuffBox", PlayerData.Instance.stuffBox);
        PlayerPrefs.SetInt("stuffLeather", PlayerData.Instance.stuffLeather);
        PlayerPrefs.SetInt("stuffCanine", PlayerData.Instance.stuffCanine);
        PlayerPrefs.SetInt("stuffBlood", PlayerData.Instance.stuffBlood);
        PlayerPrefs.SetInt("stuffEye", PlayerData.Instance.stuffEye);
        PlayerPrefs.SetInt("stuffHand", PlayerData.Instance.stuffHand);
        PlayerPrefs.SetInt("stuffHorn", PlayerData.Instance.stuffHorn);
        PlayerPrefs.SetInt("stuffMushroom", PlayerData.Instance.stuffMushroom);
        PlayerPrefs.SetInt("stuffBlue", PlayerData.Instance.stuffBlue);
        PlayerPrefs.SetInt("stuffWhite", PlayerData.Instance.stuffWhite);
        PlayerPrefs.SetInt("stuffGreen", PlayerData.Instance.stuffGreen);
        PlayerPrefs.SetInt("stuffVine", PlayerData.Instance.stuffVine);

        PlayerPrefs.SetInt("stuffpowerBox", PlayerData.Instance.stuffpowerBox);
        PlayerPrefs.SetInt("stuffpowerBag", PlayerData.Instance.stuffpowerBag);
        PlayerPrefs.SetInt("stuffBrim", PlayerData.Instance.stuffBrim);
        PlayerPrefs.SetInt("stuffCoal", PlayerData.Instance.stuffCoal);
        PlayerPrefs.SetInt("stuffMonsterOil", PlayerData.Instance.stuffMonsterOil);

        ZPlayerPrefs.SetInt("stuffPoint", PlayerData.Instance.stuffPoint);

        PlayerPrefs.SetInt("oreWood", PlayerData.Instance.oreWood);
        PlayerPrefs.SetInt("oreStone", PlayerData.Instance.oreStone);
        PlayerPrefs.SetInt("oreAmethyst",PlayerData.Instance.oreAmethyst);
        PlayerPrefs.SetInt("oreCrystal", PlayerData.Instance.oreCrystal);
        PlayerPrefs.SetInt("oreSilver", PlayerData.Instance.oreSilver);
        PlayerPrefs.SetInt("oreGold", PlayerData.Instance.oreGold);
        PlayerPrefs.SetInt("oreMisril", PlayerData.Instance.oreMisril);
        PlayerPrefs.SetInt("oreOri", PlayerData.Instance.oreOri);
        
        ZPlayerPrefs.SetInt("normalKit", PlayerData.Instance.normalKit);
        ZPlayerPrefs.SetInt("rareKit", PlayerData.Instance.rareKit);
        ZPlayerPrefs.SetInt("epicKit", PlayerData.Instance.epicKit);
        ZPlayerPrefs.SetInt("regendKit", PlayerData.Instance.regendKit);
        PlayerPrefs.SetInt("hillKit", PlayerData.Instance.hillKit);

        PlayerPrefs.SetInt("boom", PlayerData.Instance.boom);
        PlayerPrefs.SetInt("bullet", PlayerData.Instance.bullet);

        PlayerPrefs.SetInt("oil", PlayerData.Instance.oil);

        PlayerPrefs.SetInt("ticket", PlayerData.Instance.ticket);
        PlayerPrefs.SetInt("battleticket", PlayerData.Instance.battleticket);
        PlayerPrefs.SetInt("respawnbook", PlayerData.Instance.respawnbook);

        ZPlayerPrefs.SetInt("hiScore", PlayerData.Instance.hiScore);
        PlayerPrefs.SetInt("shuffleItem", PlayerData.Instance.shuffleItem);

        // Win and loss counts are written as floats here even though the neighbouring counters are
        // ints. Load reads them back with GetFloat.
        PlayerPrefs.SetFloat("loseCount", PlayerData.Instance.loseCount);
        PlayerPrefs.SetFloat("winCount", PlayerData.Instance.winCount);

        PlayerPrefs.SetInt("highWinCount", PlayerData.Instance.highWinCount);
        PlayerPrefs.SetInt("successiveCount", PlayerData.Instance.successiveCount);

        PlayerPrefs.SetInt("isWinnig", PlayerData.Instance.isWinnig);
        PlayerPrefs.SetInt("isBattle", PlayerData.Instance.isBattle);

        ZPlayerPrefs.SetInt("winPoint",PlayerData.Instance.winPoint);


        // Chooses what to store as the quest progress from the current quest's questSave flag.
        // questLevel must be a valid index into QuestData, or this lookup throws. If questSave is
        // neither 0 nor 1, no branch runs and the previously stored questCount is left unchanged.
        if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questSave == 0)
        {
            // With questSave 0, the progress is stored as it stands, so a partly done quest
            // resumes at the same count after Load.
            PlayerPrefs.SetInt("questCount", PlayerData.Instance.questCount);
        }
        // With questSave 1, an unfinished quest is stored as 0. For example, with a target of 5
        // and a current count of 3, the key becomes 0 and the quest restarts from zero on the next
        // Load.
        if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questSave == 1 && PlayerData.Instance.questCount != DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questCount)
        {
            PlayerPrefs.SetInt("questCount", 0);
        }
        // With questSave 1 and the count equal to the target, say 5 of 5, the finished count 5 is
        // stored.
        if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questSave == 1 && PlayerData.Instance.questCount == DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questCount)
        {
            PlayerPrefs.SetInt("questCount", PlayerData.Instance.questCount);
        }
        // The quest level and related fields are written after questCount. questLevel itself is
        // saved unchanged whatever branch ran above.
        PlayerPrefs.SetInt("questLevel", PlayerData.Instance.questLevel);
        PlayerPrefs.SetInt("questWay", PlayerData.Instance.questWay);
        PlayerPrefs.SetInt("questKey", PlayerData.Instance.questKey);
        PlayerPrefs.SetInt("questAllFinish", PlayerData.Instance.questAllFinish);

        ZPlayerPrefs.SetInt("buySpeedRobot", PlayerData.Instance.buySpeedRobot);
        ZPlayerPrefs.SetInt("buyHeavyRobot", PlayerData.Instance.buyHeavyRobot);
        ZPlayerPrefs.SetInt("buyBomberRobot", PlayerData.Instance.buyBomberRobot);
        // Builds one string holding the whole dungonComplete array, because each stored key holds
        // a single value.
        string holdData = string.Empty;

        for (int i = 0; i < PlayerData.Instance.dungonComplete.Length; i++)
        {
            holdData += PlayerData.Instance.dungonComplete[i];
            // The check holds for every i inside the loop, so a dash follows each element, the
            // last one included. For example, {1,0,2} becomes "1-0-2-".
            if (i < PlayerData.Instance.dungonComplete.Length)
            {
                holdData += "-";
            }
        }

        // Load splits this string on '-' and parses each piece back into the array.
        PlayerPrefs.SetString("dungonComplete", holdData);

        ZPlayerPrefs.Save();

    }
    /// <summary>
    /// Restores every field written by Save, then rebuilds the base and total stats. Keys that were
    /// never saved read as 0, 0f or an empty string (playerLevel as 1).
    /// </summary>
    public static void Load()
    {
        // These are read before ZPlayerPrefs is initialized, matching Save, because they are plain
        // PlayerPrefs keys.
        PlayerData.Instance.getPoint = PlayerPrefs.GetInt("getPoint");
        PlayerData.Instance.getChip = PlayerPrefs.GetInt("getChip");
        PlayerData.Instance.getKit = PlayerPrefs.GetInt("getKit");
        // Must come before the first ZPlayerPrefs read, and must use the same arguments as the
        // call in Save.
        ZPlayerPrefs.Initialize("YOUR_PASSWORD", "YOUR_SALT");

        PlayerData.Instance.meleeName = PlayerPrefs.GetString("melee");
        PlayerData.Instance.cannonName = PlayerPrefs.GetString("cannon");

        PlayerData.Instance.gameStateCheckNum = PlayerPrefs.GetInt("gameStateCheckNum");
        PlayerData.Instance.robotSelect = PlayerPrefs.GetInt("robotSelect");
        PlayerData.Instance.playerName = PlayerPrefs.GetString("playerName");
        PlayerData.Instance.playerLevel = ZPlayerPrefs.GetInt("playerLevel", 1);
        PlayerData.Instance.playerGold = ZPlayerPrefs.GetInt("PlayerGold");
        PlayerData.Instance.playerChip = PlayerPrefs.GetInt("playerChip");
        PlayerData.Instance.playerPoint = ZPlayerPrefs.GetInt("playerPoint");
        PlayerData.Instance.merchantCount = PlayerPrefs.GetInt("merchantCount");

        PlayerData.Instance.firstStart = PlayerPrefs.GetInt("firstStart");


        PlayerData.Instance.cardhelpwindow = PlayerPrefs.GetInt("cardhelpwindow");
        PlayerData.Instance.puzzlehelpwindow = PlayerPrefs.GetInt("puzzlehelpwindow");
        PlayerData.Instance.miniGameCount = PlayerPrefs.GetInt("miniGameCount");
        PlayerData.Instance.chipshopCount = PlayerPrefs.GetInt("chipshopCount");

        PlayerData.Instance.guideQuestCount = PlayerPrefs.GetInt("guideQuestCount");

        PlayerData.Instance.guideCount = PlayerPrefs.GetInt("guideCount");

        PlayerData.Instance.currentStamina = PlayerPrefs.GetFloat("currentStamina");
        PlayerData.Instance.currentExp = ZPlayerPrefs.GetInt("currentExp");
        PlayerData.Instance.currentBoomEx = PlayerPrefs.GetInt("currentBoomEx");
        PlayerData.Instance.currentBulletEx = PlayerPrefs.GetInt("currentBulletEx");
        PlayerData.Instance.currentHillKitEx = PlayerPrefs.GetInt("currentHillKitEx");

        PlayerData.Instance.upHealth = PlayerPrefs.GetInt("upHealth");
        PlayerData.Instance.upStamina = PlayerPrefs.GetInt("upStamina");
        PlayerData.Instance.upAttack = PlayerPrefs.GetInt("upAttack");
        PlayerData.Instance.upDefence = PlayerPrefs.GetInt("upDefence");
        PlayerData.Instance.upSpeed = PlayerPrefs.GetFloat("upSpeed");
        PlayerData.Instance.upHillKit = PlayerPrefs.GetInt("upHillKit");
        PlayerData.Instance.upBoomAttack = PlayerPrefs.GetInt("upBoomAttack");
        PlayerData.Instance.upMaxBoom = PlayerPrefs.GetInt("upMaxBoom");
        PlayerData.Instance.upMaxBullet = PlayerPrefs.GetInt("upMaxBullet");
        PlayerData.Instance.upCombo = PlayerPrefs.GetInt("upCombo");

        PlayerData.Instance.healthLevel = PlayerPrefs.GetInt("healthLevel");
        PlayerData.Instance.staminaLevel = PlayerPrefs.GetInt("staminaLevel");
        PlayerData.Instance.attackLevel = PlayerPrefs.GetInt("attackLevel");
        PlayerData.Instance.defenceLevel = PlayerPrefs.GetInt("defenceLevel");
        PlayerData.Instance.speedLevel = PlayerPrefs.GetInt("speedLevel");
        PlayerData.Instance.hillkitLevel = PlayerPrefs.GetInt("hillkitLevel");
        PlayerData.Instance.boomattackLevel = PlayerPrefs.GetInt("boomattackLevel");
        PlayerData.Instance.maxbulletLevel = PlayerPrefs.GetInt("maxbulletLevel");
        PlayerData.Instance.maxboomLevel = PlayerPrefs.GetInt("maxboomLevel");
        PlayerData.Instance.comboLevel = PlayerPrefs.GetInt("comboLevel");

        PlayerData.Instance.gemTopas = PlayerPrefs.GetInt("gemTopas");
        PlayerData.Instance.gemRubby = ZPlayerPrefs.GetInt("gemRubby");
        PlayerData.Instance.gemSapair = ZPlayerPrefs.GetInt("gemSapair");
        PlayerData.Instance.gemEmerald = ZPlayerPrefs.GetInt("gemEmerald");
        PlayerData.Instance.gemDiamond = ZPlayerPrefs.GetInt("gemDiamond");

        PlayerData.Instance.stuffBone = PlayerPrefs.GetInt("stuffBone");
        PlayerData.Instance.stuffHead = PlayerPrefs.GetInt("stuffHead");
        PlayerData.Instance.stuffRope = PlayerPrefs.GetInt("stuffRope");
        PlayerData.Instance.stuffKettle = PlayerPrefs.GetInt("stuffKettle");
        PlayerData.Instance.stuffBag = PlayerPrefs.GetInt("stuffBag");
        PlayerData.Instance.stuffBoard = PlayerPrefs.GetInt("stuffBoard");
        PlayerData.Instance.stuffBook = PlayerPrefs.GetInt("stuffBook");
        PlayerData.Instance.stuffBox = PlayerPrefs.GetInt("stuffBox");
        PlayerData.Instance.stuffLeather = PlayerPrefs.GetInt("stuffLeather");
        PlayerData.Instance.stuffCanine = PlayerPrefs.GetInt("stuffCanine");
        PlayerData.Instance.stuffBlood = PlayerPrefs.GetInt("stuffBlood");
        PlayerData.Instance.stuffEye = PlayerPrefs.GetInt("stuffEye");
        PlayerData.Instance.stuffHand = PlayerPrefs.GetInt("stuffHand");
        PlayerData.Instance.stuffHorn = PlayerPrefs.GetInt("stuffHorn");
        PlayerData.Instance.stuffMushroom = PlayerPrefs.GetInt("stuffMushroom");
        PlayerData.Instance.stuffBlue = PlayerPrefs.GetInt("stuffBlue");
        PlayerData.Instance.stuffWhite = PlayerPrefs.GetInt("stuffWhite");
        PlayerData.Instance.stuffGreen = PlayerPrefs.GetInt("stuffGreen");
        PlayerData.Instance.stuffVine = PlayerPrefs.GetInt("stuffVine");

        PlayerData.Instance.stuffpowerBox = PlayerPrefs.GetInt("stuffpowerBox");
        PlayerData.Instance.stuffpowerBag = PlayerPrefs.GetInt("stuffpowerBag");
        PlayerData.Instance.stuffBrim = PlayerPrefs.GetInt("stuffBrim");
        PlayerData.Instance.stuffCoal = PlayerPrefs.GetInt("stuffCoal");
        PlayerData.Instance.stuffMonsterOil = PlayerPrefs.GetInt("stuffMonsterOil");

        PlayerData.Instance.stuffPoint = ZPlayerPrefs.GetInt("stuffPoint");

        PlayerData.Instance.oreWood = PlayerPrefs.GetInt("oreWood");
        PlayerData.Instance.oreStone = PlayerPrefs.GetInt("oreStone");
        PlayerData.Instance.oreAmethyst = PlayerPrefs.GetInt("oreAmethyst");
        PlayerData.Instance.oreCrystal = PlayerPrefs.GetInt("oreCrystal");
        PlayerData.Instance.oreSilver = PlayerPrefs.GetInt("oreSilver");
        PlayerData.Instance.oreGold = PlayerPrefs.GetInt("oreGold");
        PlayerData.Instance.oreMisril = PlayerPrefs.GetInt("oreMisril");
        PlayerData.Instance.oreOri = PlayerPrefs.GetInt("oreOri");

        PlayerData.Instance.normalKit = ZPlayerPrefs.GetInt("normalKit");
        PlayerData.Instance.rareKit = ZPlayerPrefs.GetInt("rareKit");
        PlayerData.Instance.epicKit = ZPlayerPrefs.GetInt("epicKit");
        PlayerData.Instance.regendKit = ZPlayerPrefs.GetInt("regendKit");
        PlayerData.Instance.hillKit = PlayerPrefs.GetInt("hillKit");

        PlayerData.Instance.boom = PlayerPrefs.GetInt("boom");
        PlayerData.Instance.bullet = PlayerPrefs.GetInt("bullet");

        PlayerData.Instance.oil = PlayerPrefs.GetInt("oil");

        PlayerData.Instance.ticket = PlayerPrefs.GetInt("ticket");
        PlayerData.Instance.battleticket = PlayerPrefs.GetInt("battleticket");
        PlayerData.Instance.respawnbook = PlayerPrefs.GetInt("respawnbook");

        PlayerData.Instance.hiScore = ZPlayerPrefs.GetInt("hiScore");
        PlayerData.Instance.shuffleItem = PlayerPrefs.GetInt("shuffleItem");

        PlayerData.Instance.loseCount = PlayerPrefs.GetFloat("loseCount");
        PlayerData.Instance.winCount = PlayerPrefs.GetFloat("winCount");

        PlayerData.Instance.highWinCount = PlayerPrefs.GetInt("highWinCount");
        PlayerData.Instance.successiveCount = PlayerPrefs.GetInt("successiveCount");

        PlayerData.Instance.isWinnig = PlayerPrefs.GetInt("isWinnig");
        PlayerData.Instance.isBattle = PlayerPrefs.GetInt("isBattle");

        PlayerData.Instance.winPoint = ZPlayerPrefs.GetInt("winPoint");

        // Gets back whatever Save chose for this key. For a questSave 1 quest that was unfinished
        // when saved, this is 0 and not the count reached.
        PlayerData.Instance.questCount = PlayerPrefs.GetInt("questCount");
        PlayerData.Instance.questLevel = PlayerPrefs.GetInt("questLevel");
        PlayerData.Instance.questWay = PlayerPrefs.GetInt("questWay");
        PlayerData.Instance.questKey = PlayerPrefs.GetInt("questKey");
        PlayerData.Instance.questAllFinish = PlayerPrefs.GetInt("questAllFinish");

        PlayerData.Instance.buySpeedRobot = ZPlayerPrefs.GetInt("buySpeedRobot");
        PlayerData.Instance.buyHeavyRobot = ZPlayerPrefs.GetInt("buyHeavyRobot");
        PlayerData.Instance.buyBomberRobot = ZPlayerPrefs.GetInt("buyBomberRobot");
        // On a first run the stored string is empty and Split returns one element. The loop below
        // reads no further than the saved entries.
        string[] holdData = PlayerPrefs.GetString("dungonComplete").Split('-');

        // Stops at the shorter of the array and the split result. Array elements past the saved
        // entries keep their current values, and extra pieces are ignored. With "1-0-2-" and an
        // array of 3, the split gives four pieces and the trailing empty one is never read.
        for (int i = 0; i < PlayerData.Instance.dungonComplete.Length && i < holdData.Length; i++)
        {
            // TryParse writes 0 into the element when a piece is not a number, so an empty piece
            // resets that element to 0 and does not throw.
            int.TryParse(holdData[i], out PlayerData.Instance.dungonComplete[i]);
        }
        // Sets base stamina, health and speed per robot type, adjusting the values from
        // GetPlayerData. A robotSelect outside 0 to 3 runs no branch, and those three base fields
        // keep whatever they held before.
        if (PlayerData.Instance.robotSelect == 0)
        {
            PlayerData.Instance.baseStamina = PlayerData.Instance.GetPlayerData().stamina;
            PlayerData.Instance.baseHealth = PlayerData.Instance.GetPlayerData().health;
            // Robot 0 uses the unmodified stamina and health, with a fixed base speed of 11.
            PlayerData.Instance.baseSpeed = 11.0f;
        }
        else if (PlayerData.Instance.robotSelect == 1)
        {
            PlayerData.Instance.baseStamina = PlayerData.Instance.GetPlayerData().stamina;
            // Health drops by 10 percent, truncated toward zero. For example, 200 gives 200 - 20 =
            // 180, and 105 gives 105 - (int)10.5 = 105 - 10 = 95.
            PlayerData.Instance.baseHealth = PlayerData.Instance.GetPlayerData().health - (int)(PlayerData.Instance.GetPlayerData().health * 0.1f);
            PlayerData.Instance.baseSpeed = 15.0f;
        }
        else if (PlayerData.Instance.robotSelect == 2)
        {
            // Stamina rises by 20 percent and health by 10 percent, both truncated. For example,
            // stamina 50 gives 50 + 10 = 60 and health 105 gives 105 + 10 = 115, with the slowest
            // base speed of 9.
            PlayerData.Instance.baseStamina = PlayerData.Instance.GetPlayerData().stamina + (int)(PlayerData.Instance.GetPlayerData().stamina * 0.2f);
            PlayerData.Instance.baseHealth = PlayerData.Instance.GetPlayerData().health + (int)(PlayerData.Instance.GetPlayerData().health * 0.1f);
            PlayerData.Instance.baseSpeed = 9.0f;
        }
        else if (PlayerData.Instance.robotSelect == 3 )
        {
            // Stamina rises by 10 percent, truncated, so 55 gives 55 + (int)5.5 = 60. Health is
            // unchanged and base speed is 12.
            PlayerData.Instance.baseStamina = PlayerData.Instance.GetPlayerData().stamina + (int)(PlayerData.Instance.GetPlayerData().stamina * 0.1f);
            PlayerData.Instance.baseHealth = PlayerData.Instance.GetPlayerData().health;
            PlayerData.Instance.baseSpeed = 12.0f;
        }
        // The remaining base stats come from GetPlayerData directly, with no robot-specific
        // adjustment.
        PlayerData.Instance.baseMaxExp = PlayerData.Instance.GetPlayerData().ext;
        PlayerData.Instance.baseAttack = PlayerData.Instance.GetPlayerData().attack;
        PlayerData.Instance.baseDfence = PlayerData.Instance.GetPlayerData().defence;
        PlayerData.Instance.baseBoomAttack = PlayerData.Instance.GetPlayerData().boomAttack;
        PlayerData.Instance.baseCritical = PlayerData.Instance.GetPlayerData().critical;
        PlayerData.Instance.baseCombo = PlayerData.Instance.GetPlayerData().combo;
        PlayerData.Instance.baseStrun = PlayerData.Instance.GetPlayerData().sturn;
        PlayerData.Instance.baseSkill = PlayerData.Instance.GetPlayerData().skill;
        PlayerData.Instance.baseHillKit = PlayerData.Instance.GetPlayerData().hillKit;
        PlayerData.Instance.baseMaxBoom = PlayerData.Instance.GetPlayerData().maxBoom;
        PlayerData.Instance.baseMaxBullet = PlayerData.Instance.GetPlayerData().maxBullet;

        // The totals are computed last, because they need both the base fields set above and the
        // up* values read earlier in this method. Each total is simply base plus upgrade, except
        // speed.
        PlayerData.Instance.totalHealth = PlayerData.Instance.baseHealth + PlayerData.Instance.upHealth;
        PlayerData.Instance.totalStamina = PlayerData.Instance.baseStamina + PlayerData.Instance.upStamina;
        PlayerData.Instance.totalAttack = PlayerData.Instance.baseAttack + PlayerData.Instance.upAttack;
        PlayerData.Instance.totalDefence = PlayerData.Instance.baseDfence + PlayerData.Instance.upDefence;
        // Speed upgrades count a tenth each. For example, base speed 11 with upSpeed 5 gives 11 +
        // 0.5 = 11.5.
        PlayerData.Instance.totalSpeed = PlayerData.Instance.baseSpeed + PlayerData.Instance.upSpeed *0.1f;
        PlayerData.Instance.totalHillkit = PlayerData.Instance.baseHillKit + PlayerData.Instance.upHillKit;
        PlayerData.Instance.totalBoomAttack = PlayerData.Instance.baseBoomAttack + PlayerData.Instance.upBoomAttack;
        PlayerData.Instance.totalMaxBoom = PlayerData.Instance.baseMaxBoom + PlayerData.Instance.upMaxBoom;
        PlayerData.Instance.totalMaxBullet = PlayerData.Instance.baseMaxBullet + PlayerData.Instance.upMaxBullet;
        // Combo is the last total. No total is computed for experience, critical, stun or skill;
        // those have only base values here.
        PlayerData.Instance.totalCombo = PlayerData.Instance.baseCombo + PlayerData.Instance.upCombo;
    }
}

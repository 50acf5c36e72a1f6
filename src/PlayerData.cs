using UnityEngine;

/// <summary>
/// Singleton that holds the player's progress and the run-time numbers of a battle. It lives
/// across scene loads; DataManager.Save and Load move the progress fields to and from PlayerPrefs.
/// </summary>
public class PlayerData : MonoBehaviour {

    private static PlayerData _instance;

    public static PlayerData Instance
    {
        get { return _instance; }
    }

    // 저장되는 진행 값
    public int getPoint, getChip, getKit;
    public string meleeName, cannonName;
    public int gameStateCheckNum, robotSelect;
    public string playerName;
    public int playerLevel, playerGold, playerChip, playerPoint, merchantCount, firstStart;
    public int cardhelpwindow, puzzlehelpwindow, miniGameCount, chipshopCount, guideQuestCount, guideCount;

    public float currentStamina;
    public int currentExp, currentBoomEx, currentBulletEx, currentHillKitEx;

    public int upHealth, upStamina, upAttack, upDefence;
    public float upSpeed;
    public int upHillKit, upBoomAttack, upMaxBoom, upMaxBullet, upCombo;

    public int healthLevel, staminaLevel, attackLevel, defenceLevel, speedLevel, hillkitLevel;
    public int boomattackLevel, maxbulletLevel, maxboomLevel, comboLevel;

    public int gemTopas, gemRubby, gemSapair, gemEmerald, gemDiamond;

    public int stuffBone, stuffHead, stuffRope, stuffKettle, stuffBag, stuffBoard, stuffBook, stuffBox;
    public int stuffLeather, stuffCanine, stuffBlood, stuffEye, stuffHand, stuffHorn, stuffMushroom;
    public int stuffBlue, stuffWhite, stuffGreen, stuffVine;
    public int stuffpowerBox, stuffpowerBag, stuffBrim, stuffCoal, stuffMonsterOil, stuffPoint;

    public int oreWood, oreStone, oreAmethyst, oreCrystal, oreSilver, oreGold, oreMisril, oreOri;

    public int normalKit, rareKit, epicKit, regendKit, hillKit;
    public int boom, bullet, oil;
    public int ticket, battleticket, respawnbook;
    public int hiScore, shuffleItem;

    public float loseCount, winCount;
    public int highWinCount, successiveCount, isWinnig, isBattle, winPoint;

    public int questCount, questLevel, questWay, questKey, questAllFinish;
    public int buySpeedRobot, buyHeavyRobot, buyBomberRobot;

    // Load reads one "-" separated entry per slot, and a first run has one empty entry.
    public int[] dungonComplete = new int[1];

    // Load 에서 다시 계산되는 기본 / 합계 능력치
    public int baseHealth, baseStamina, baseMaxExp, baseAttack, baseDfence, baseBoomAttack, baseCritical;
    public int baseCombo, baseStrun, baseSkill, baseHillKit, baseMaxBoom, baseMaxBullet;
    public float baseSpeed;

    public int totalHealth, totalStamina, totalAttack, totalDefence, totalHillkit;
    public int totalBoomAttack, totalMaxBoom, totalMaxBullet, totalCombo;
    public float totalSpeed;

    // 전투 중에만 쓰는 값
    public int currentHealth, currentMaxHealth, currentMaxStamina, currentLimitBoomEx, currentLimitBulletEx;
    public int repairsGold;
    public int monsterCountNum, monsterCountMax, prabCountNum, prabCountMax;
    public int gemBoxCountNum, gemBoxCountMax, trapCountNum, trapCountMax;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The per-level row of the game data for the current playerLevel.
    /// </summary>
    public EquipmentData.PlayerState GetPlayerData()
    {
        return DataManager.Instance.eData.PlayerData[playerLevel];
    }
}

using UnityEngine;

/// <summary>
/// The character panel. Its option values are percent bonuses from the equipped items, which
/// SceneManager.SceneIniProcess adds on top of the player's totals.
/// </summary>
public class CharacterPanel : MonoBehaviour {

    private static CharacterPanel _instance;

    public static CharacterPanel Instance
    {
        get { return _instance; }
    }

    public int optionHealth;
    public int optionStamina;
    public int optionMaxboom;
    public int optionMaxbullet;
    public int optionAttack;
    public int optionBoomAttack;
    public int optionCritical;

    public int OptionMinAttack, OptionMaxAttack;
    public int OptionLongMinAttack, OptionLongMaxAttack, OptionLongSkillNum;

    public int currentSturn, currentCombo, currentDefence, currentIsSkill;
    public float currentSpeed, longAttackSpeed;

    void Awake()
    {
        _instance = this;
    }

    // 장비 보너스 중 옵션 값이 아닌 것들 (current* 계산용)
    int defenceUp, comboUp, sturnUp, speedUp;

    /// <summary>
    /// The player's totals with the equipment bonuses: defence and speed by percent, combo and
    /// stun chance by points.
    /// </summary>
    public void SetStateProcess()
    {
        PlayerData p = PlayerData.Instance;
        currentDefence = p.totalDefence + (int)(p.totalDefence * defenceUp * 0.01f);
        currentCombo = p.totalCombo + comboUp;
        currentSturn = p.baseStrun + sturnUp;
        currentSpeed = p.totalSpeed + p.totalSpeed * speedUp * 0.01f;
    }

    /// <summary>
    /// Sums the bonuses of the items in the equipment slots: the cannon gives the long attack range
    /// and its skill, the other parts the melee range and skill. Keeps the equipped weapon and
    /// cannon names ("none" when empty), then the totals.
    /// </summary>
    public void CalcState()
    {
        optionHealth = optionStamina = optionMaxboom = optionMaxbullet = optionAttack = optionBoomAttack = optionCritical = 0;
        OptionMinAttack = OptionMaxAttack = OptionLongMinAttack = OptionLongMaxAttack = OptionLongSkillNum = currentIsSkill = 0;
        defenceUp = comboUp = sturnUp = speedUp = 0;
        longAttackSpeed = 0;
        PlayerData.Instance.meleeName = PlayerData.Instance.cannonName = "none";
        foreach (Slot slot in Inventory.Instance.allSlots)
        {
            if (slot.canContain == ItemType.GENERIC || slot.IsEmpty)
                continue;
            Item item = slot.CurrentItem;
            optionHealth += item.healthUp;
            optionStamina += item.staminaUp;
            optionMaxboom += item.maxBoomUp;
            optionMaxbullet += item.maxBulletUp;
            optionAttack += item.attackUp;
            optionBoomAttack += item.boomAttackUp;
            optionCritical += item.criticalUp;
            defenceUp += item.defenceUp;
            comboUp += item.comboUp;
            sturnUp += item.sturnUp;
            speedUp += item.speedUp;
            longAttackSpeed += item.longAttackSpeedUp;
            if (item.type == ItemType.CANNON)
            {
                OptionLongMinAttack += item.minAttack;
                OptionLongMaxAttack += item.maxAttack;
                OptionLongSkillNum += item.isSkill;
                PlayerData.Instance.cannonName = item.selectItem;
            }
            else
            {
                OptionMinAttack += item.minAttack;
                OptionMaxAttack += item.maxAttack;
                currentIsSkill += item.isSkill;
            }
            if (slot.canContain == ItemType.SWORD)
                PlayerData.Instance.meleeName = item.selectItem;
        }
        SetStateProcess();
    }
}

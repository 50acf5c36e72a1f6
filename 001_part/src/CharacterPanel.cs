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

    public void SetStateProcess()
    {
    }

    public void CalcState()
    {
    }
}

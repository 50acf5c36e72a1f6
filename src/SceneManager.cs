/*
 * Sets up the player's combat values before a battle from the shared PlayerData and CharacterPanel
 * singletons. SceneIniProcess fills health, then tops stamina, bombs and bullets up to their
 * option-boosted limits by drawing from the matching stock counters, and finally loads heal kits
 * up to a fixed 3. Each resource follows the same order: grant a starter amount if both loaded and
 * stock are empty, clamp to the limit, then refill from stock.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour {

    PlayerStatusUIView _pView;
    QuestUIView _qView;

	void Awake () {
    }

    void Start () {

    }
 
    void Update () {
        
    }

    /// <summary>
    /// Option values are percentages: totalHealth 200 with optionHealth 15 gives 200 + (int)(200 *
    /// 15 * 0.01) = 230, and health starts full.
    /// </summary>
    public void SceneIniProcess()
    {
        // 인게임 전투 UI 초기화 로직
        PlayerData.Instance.currentMaxHealth = PlayerData.Instance.totalHealth + (int)(PlayerData.Instance.totalHealth * CharacterPanel.Instance.optionHealth * 0.01f);
        PlayerData.Instance.currentHealth = PlayerData.Instance.currentMaxHealth;

        // The starter grant comes before the clamp below, so a limit under 10 still caps it.
        if (PlayerData.Instance.currentStamina == 0 && PlayerData.Instance.oil == 0)
        {
            PlayerData.Instance.currentStamina = 10.0f;
        }

        PlayerData.Instance.currentMaxStamina = PlayerData.Instance.totalStamina + (int)(PlayerData.Instance.totalStamina * CharacterPanel.Instance.optionStamina * 0.01f);

        if (PlayerData.Instance.currentStamina >= PlayerData.Instance.currentMaxStamina)
        {
            PlayerData.Instance.currentStamina = PlayerData.Instance.currentMaxStamina;
        }

        // The gap is truncated to int: max 50 and current 42.5 give 7, so a full refill takes 7
        // oil and leaves stamina at 49.5.
        if (PlayerData.Instance.currentStamina < PlayerData.Instance.currentMaxStamina)
        {
            int staminaNeeded = 0;
            staminaNeeded = (int)(PlayerData.Instance.currentMaxStamina - PlayerData.Instance.currentStamina);

            // When stock covers the gap, only the gap is taken from it.
            if (staminaNeeded <= PlayerData.Instance.oil)
            {
                PlayerData.Instance.currentStamina += staminaNeeded;
                PlayerData.Instance.oil -= staminaNeeded;
                staminaNeeded = 0;
            }
            // Reached only on a shortfall, as a full refill zeroes staminaNeeded first; the remaining
            // stock is then all used up.
            if (staminaNeeded > PlayerData.Instance.oil)
            {
                PlayerData.Instance.currentStamina += PlayerData.Instance.oil;
                PlayerData.Instance.oil = 0;
                staminaNeeded = 0;
            }
        }

        // The cast drops the fraction of the bonus: totalMaxBoom 12 with optionMaxboom 10 gives 12
        // + 1 = 13.
        PlayerData.Instance.currentLimitBoomEx = PlayerData.Instance.totalMaxBoom + (int)(PlayerData.Instance.totalMaxBoom * CharacterPanel.Instance.optionMaxboom * 0.01f);

        if (PlayerData.Instance.currentBoomEx == 0 && PlayerData.Instance.boom == 0)
        {
            PlayerData.Instance.currentBoomEx = 5;
        }

        if (PlayerData.Instance.currentBoomEx >= PlayerData.Instance.currentLimitBoomEx)
        {
            PlayerData.Instance.currentBoomEx = PlayerData.Instance.currentLimitBoomEx;
        }

        // Same refill as stamina: with limit 13, 5 loaded and 3 in stock, the gap of 8 is not
        // covered, so all 3 are loaded for 8 and stock drops to 0.
        if (PlayerData.Instance.currentBoomEx < PlayerData.Instance.currentLimitBoomEx)
        {
            int boomNeeded = 0;
            boomNeeded = PlayerData.Instance.currentLimitBoomEx - PlayerData.Instance.currentBoomEx;

            if (boomNeeded <= PlayerData.Instance.boom)
            {
                PlayerData.Instance.currentBoomEx += boomNeeded;
                PlayerData.Instance.boom -= boomNeeded;
                boomNeeded = 0;
            }
            if (boomNeeded > PlayerData.Instance.boom)
            {
                PlayerData.Instance.currentBoomEx += PlayerData.Instance.boom;
                PlayerData.Instance.boom = 0;
                boomNeeded = 0;
            }
        }

        // Bullets repeat the bomb steps, including the starter 5.
        PlayerData.Instance.currentLimitBulletEx = PlayerData.Instance.totalMaxBullet + (int)(PlayerData.Instance.totalMaxBullet * CharacterPanel.Instance.optionMaxbullet * 0.01f);

        if (PlayerData.Instance.currentBulletEx == 0 && PlayerData.Instance.bullet == 0)
        {
            PlayerData.Instance.currentBulletEx = 5;
        }

        if (PlayerData.Instance.currentBulletEx >= PlayerData.Instance.currentLimitBulletEx)
        {
            PlayerData.Instance.currentBulletEx = PlayerData.Instance.currentLimitBulletEx;
        }

        if (PlayerData.Instance.currentBulletEx < PlayerData.Instance.currentLimitBulletEx)
        {
            int bulletNeeded = 0;
            bulletNeeded = PlayerData.Instance.currentLimitBulletEx - PlayerData.Instance.currentBulletEx;

            if (bulletNeeded <= PlayerData.Instance.bullet)
            {
                PlayerData.Instance.currentBulletEx += bulletNeeded;
                PlayerData.Instance.bullet -= bulletNeeded;
                bulletNeeded = 0;
            }
            if (bulletNeeded > PlayerData.Instance.bullet)
            {
                PlayerData.Instance.currentBulletEx += PlayerData.Instance.bullet;
                PlayerData.Instance.bullet = 0;
                bulletNeeded = 0;
            }
        }

        // 회복 키트 장착수 제한 로직
        if (PlayerData.Instance.currentHillKitEx >= 3)
        {
            PlayerData.Instance.currentHillKitEx = 3;
        }

        // Heal kits use a fixed limit of 3 with no option bonus and no starter grant: 1 loaded and
        // 5 in stock gives 3 loaded and 4 in stock.
        if (PlayerData.Instance.currentHillKitEx < 3)
        {
            int hillKitNeeded = 0;
            hillKitNeeded = 3 - PlayerData.Instance.currentHillKitEx;

            if (hillKitNeeded <= PlayerData.Instance.hillKit)
            {
                PlayerData.Instance.currentHillKitEx += hillKitNeeded;
                PlayerData.Instance.hillKit -= hillKitNeeded;
                hillKitNeeded = 0;
            }
            if (hillKitNeeded > PlayerData.Instance.hillKit)
            {
                PlayerData.Instance.currentHillKitEx += PlayerData.Instance.hillKit;
                PlayerData.Instance.hillKit = 0;
                hillKitNeeded = 0;
            }
        }
    }
}

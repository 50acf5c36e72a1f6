using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The battle status UI on the "Canvas"-tagged object: the player's level, experience, health,
/// stamina and the counts of the run, the item pickup window, the state window and the quest
/// failure window.
/// </summary>
public class PlayerStatusUIView : MonoBehaviour {

    public GameObject levelUpFx;
    public Text levelText;
    public Text expText;
    public Text healthText;
    public Text staminaText;
    public Image expBar;
    public Image healthBar;
    public Image staminaBar;
    // monsters, plants, gem boxes, traps
    public Text[] countText;
    public GameObject getItemWindow;
    public Text[] getItemText;
    public GameObject stateWindow;
    public GameObject questFailureWindow;

    /// <summary>
    /// Every experience gain calls this. While the experience reaches the level's baseMaxExp and the
    /// level table holds the next one, the level rises: the surplus carries over, and saving and
    /// loading apply the base stats (and baseMaxExp) of the new level, and the health maximum follows
    /// them. A baseMaxExp of 0 means no level is loaded yet.
    /// </summary>
    public void StatusUiView()
    {
        PlayerData p = PlayerData.Instance;
        while (p.baseMaxExp > 0 && p.currentExp >= p.baseMaxExp && p.playerLevel + 1 < DataManager.Instance.eData.PlayerData.Count)
        {
            p.currentExp -= p.baseMaxExp;
            p.playerLevel++;
            // Save stores an unfinished questSave-1 count as 0; the running count survives the reload.
            int count = p.questCount;
            DataManager.Save();
            DataManager.Load();
            p.questCount = count;
            p.currentMaxHealth = p.totalHealth + (int)(p.totalHealth * CharacterPanel.Instance.optionHealth * 0.01f);
            levelUpFx.SetActive(true);
        }
        levelText.text = "Lv " + p.playerLevel;
        expText.text = p.currentExp + " / " + p.baseMaxExp;
        expBar.fillAmount = p.currentExp / (float)p.baseMaxExp;
        healthText.text = p.currentHealth + " / " + p.currentMaxHealth;
        healthBar.fillAmount = p.currentHealth / (float)p.currentMaxHealth;
        staminaText.text = (int)p.currentStamina + " / " + p.currentMaxStamina;
        staminaBar.fillAmount = p.currentStamina / p.currentMaxStamina;
        countText[0].text = p.monsterCountNum.ToString();
        countText[1].text = p.prabCountNum.ToString();
        countText[2].text = p.gemBoxCountNum.ToString();
        countText[3].text = p.trapCountNum.ToString();
    }

    public void GetItemWindowOpen(string itemName, int count)
    {
        // Turning the window off before on restarts it even when it is already open.
        if (getItemWindow.activeSelf)
        {
            getItemWindow.SetActive(false);
        }
        getItemWindow.SetActive(true);
        getItemText[0].text = itemName;
        getItemText[1].text = count.ToString();
    }

    public void StateWindowOpen()
    {
        CharacterPanel.Instance.CalcState();
        stateWindow.SetActive(true);
    }

    /// <summary>Called every frame while a quest has failed; an open window stays as it is.</summary>
    public void QuestFailureOpen()
    {
        questFailureWindow.SetActive(true);
    }
}

/*
 * Lets the player craft one gem from gold plus lower-tier gems, in a chain: topas makes rubby,
 * rubby makes emerald, emerald makes sapair, and sapair makes diamond. All four button handlers
 * share one guard: nothing happens while the caution window is up or while ItemBar's isPlayBar
 * flag is set. A successful craft deducts the costs from PlayerData, sets that flag and queues a
 * delayed sound. A failed check instead shows the caution window for half a second. Start fills
 * the labels with text chosen by the system language.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MakeGem : MonoBehaviour {
    public GuideWindowProcess Gprocess;
    /// <summary>
    /// Gold spent per craft, one field per output gem.
    /// </summary>
    public int rubbyGold = 100;
    public int emeraldGold = 100;
    public int sapairGold = 100;
    public int diamondGold = 100;
    public AudioClip aClip;
    private AudioSource _aSource;

    /// <summary>
    /// Number of lower-tier gems consumed per craft, named after the gem being spent; a value of
    /// zero makes that craft cost only gold.
    /// </summary>
    public int topasEx;
    public int rubbyEx;
    public int emeraldEx;
    public int sapairEx;

    public GameObject cautionWindow;
    /// <summary>
    /// Stays true while CautionView runs, so taps during the half-second warning are ignored.
    /// </summary>
    public bool isCaution = false;

    public Text[] uiText;
    private void Start() {
        LanguageChange();
    }

    private void Awake() {
        _aSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Deactivating the object stops its coroutines, so CautionView may never reach its own reset;
    /// this clears it on each re-enable.
    /// </summary>
    void OnEnable() {
        cautionWindow.SetActive(false);
        isCaution = false;
    }

    void OnDisable() {

    }

    public void RubbyMakeButton() {
        if (!isCaution && !ItemBar.Instance.isPlayBar) {
            // Both checks use <=, so exact amounts are enough: with rubbyGold 100 and 100 gold,
            // the craft succeeds and leaves 0 gold.
            if (rubbyGold <= PlayerData.Instance.playerGold && topasEx <= PlayerData.Instance.gemTopas) {
                // The coroutine waits one second before playing the clip, so the sound comes after
                // the state changes below.
                StartCoroutine(ItemSound());
                // This flag is set here and cleared by the item bar when it finishes, so further
                // crafts stay blocked until then.
                ItemBar.Instance.isPlayBar = true;

                PlayerData.Instance.playerGold -= rubbyGold;
                PlayerData.Instance.gemTopas -= topasEx;
                PlayerData.Instance.gemRubby += 1;
                // Of the four crafts, only this one reports to the guide quest, with step 0.
                Gprocess.GuideQuestCheck(0);
            } else {
                StartCoroutine(CautionView());
            }
        }
    }

    public void EmeraldMakeButton() {
        if (!isCaution && !ItemBar.Instance.isPlayBar) {
            if (emeraldGold <= PlayerData.Instance.playerGold && rubbyEx <= PlayerData.Instance.gemRubby) {
                StartCoroutine(ItemSound());
                ItemBar.Instance.isPlayBar = true;
                PlayerData.Instance.playerGold -= emeraldGold;
                PlayerData.Instance.gemRubby -= rubbyEx;
                PlayerData.Instance.gemEmerald += 1;
            } else {
                StartCoroutine(CautionView());
            }
        }
    }

    public void SapairMakeButton() {
        if (!isCaution && !ItemBar.Instance.isPlayBar) {
            if (sapairGold <= PlayerData.Instance.playerGold && emeraldEx <= PlayerData.Instance.gemEmerald) {
                StartCoroutine(ItemSound());
                ItemBar.Instance.isPlayBar = true;
                PlayerData.Instance.playerGold -= sapairGold;
                PlayerData.Instance.gemEmerald -= emeraldEx;
                PlayerData.Instance.gemSapair += 1;
            } else {
                StartCoroutine(CautionView());
            }
        }
    }

    public void DiamontMakeButton() {
        if (!isCaution && !ItemBar.Instance.isPlayBar) {
            if (diamondGold <= PlayerData.Instance.playerGold && sapairEx <= PlayerData.Instance.gemSapair) {
                StartCoroutine(ItemSound());
                ItemBar.Instance.isPlayBar = true;
                PlayerData.Instance.playerGold -= diamondGold;
                PlayerData.Instance.gemSapair -= sapairEx;
                PlayerData.Instance.gemDiamond += 1;
            } else {
                StartCoroutine(CautionView());
            }
        }
    }

    /// <summary>
    /// Shows the warning for 0.5 seconds, and sets isCaution for that time so the buttons stay
    /// blocked while it is visible.
    /// </summary>
    IEnumerator CautionView() {
        isCaution = true;
        cautionWindow.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        isCaution = false;
        cautionWindow.SetActive(false);
    }

    IEnumerator ItemSound() {
        yield return new WaitForSeconds(1f);
        _aSource.PlayOneShot(aClip);
    }

    /// <summary>
    /// Each uiText slot maps to a fixed language-table row, so the array needs at least 21 entries
    /// in this order; some rows, such as 149, fill several labels.
    /// </summary>
    public void LanguageChange() {
        uiText[0].text = MultiLanguage(137);
        uiText[1].text = MultiLanguage(142);
        uiText[2].text = MultiLanguage(143);
        uiText[3].text = MultiLanguage(144);
        uiText[4].text = MultiLanguage(145);

        uiText[5].text = MultiLanguage(15);
        uiText[6].text = MultiLanguage(142);
        uiText[7].text = MultiLanguage(143);
        uiText[8].text = MultiLanguage(144);

        uiText[9].text = MultiLanguage(138);
        uiText[10].text = MultiLanguage(139);
        uiText[11].text = MultiLanguage(140);
        uiText[12].text = MultiLanguage(141);

        uiText[13].text = MultiLanguage(149);
        uiText[14].text = MultiLanguage(149);
        uiText[15].text = MultiLanguage(149);
        uiText[16].text = MultiLanguage(149);

        uiText[17].text = MultiLanguage(138);
        uiText[18].text = MultiLanguage(139);
        uiText[19].text = MultiLanguage(140);
        uiText[20].text = MultiLanguage(141);

    }
    /// <summary>
    /// Korean and Japanese get their own columns; every other system language falls back to
    /// English. num indexes LanguageData directly.
    /// </summary>
    public string MultiLanguage(int num) {
        string language = string.Empty;

        if (Application.systemLanguage == SystemLanguage.Korean) {
            language = DataManager.Instance.eData.LanguageData[num].korLanguage;
        } else if (Application.systemLanguage == SystemLanguage.Japanese) {
            language = DataManager.Instance.eData.LanguageData[num].jarLanguage;
        } else {
            language = DataManager.Instance.eData.LanguageData[num].engLanguage;
        }

        return language;
    }
}

/*
 * Fills nine UI Text elements at startup with fixed LanguageData entries, each resolved to Korean,
 * Japanese or English by MultiLanguage.
 */
using UnityEngine;
using UnityEngine.UI;

public class DungeonResultLanguage : MonoBehaviour
{
    public Text[] uiText;
    // Use this for initialization
    void Start()
    {
        // uiText needs at least nine elements in this order. The entries skip from 239 to 241, and
        // the last slot takes 240, the same entry DieWindowLanguage puts in its last slot.
        uiText[0].text = MultiLanguage(236);
        uiText[1].text = MultiLanguage(237);
        uiText[2].text = MultiLanguage(238);
        uiText[3].text = MultiLanguage(239);
        uiText[4].text = MultiLanguage(241);
        uiText[5].text = MultiLanguage(242);
        uiText[6].text = MultiLanguage(243);
        uiText[7].text = MultiLanguage(244);
        uiText[8].text = MultiLanguage(240);
    }

    public string MultiLanguage(int num)
    {
        string languageSet = string.Empty;
      
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            languageSet = DataManager.Instance.eData.LanguageData[num].korLanguage;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            languageSet = DataManager.Instance.eData.LanguageData[num].jarLanguage;
        }
        else
        {
            languageSet = DataManager.Instance.eData.LanguageData[num].engLanguage;
        }

        return languageSet;
    }
}

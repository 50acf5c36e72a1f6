/*
 * Fills six UI Text elements at startup with fixed LanguageData entries, each translated by system
 * language through MultiLanguage.
 */
using UnityEngine;
using UnityEngine.UI;

public class DieWindowLanguage : MonoBehaviour
{
    public Text[] uiText;
    // Use this for initialization
    void Start()
    {
        // uiText must hold at least six elements in this Inspector order, or a later assignment
        // throws IndexOutOfRangeException. The entry numbers are not consecutive, so each slot's
        // entry is fixed only by this list.
        uiText[0].text = MultiLanguage(305);
        uiText[1].text = MultiLanguage(306);
        uiText[2].text = MultiLanguage(12);
        uiText[3].text = MultiLanguage(307);
        uiText[4].text = MultiLanguage(308);
        uiText[5].text = MultiLanguage(240);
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

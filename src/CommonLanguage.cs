/*
 * Fills one UI Text at startup with the LanguageData entry at languageNumber. The entry's Korean,
 * Japanese or English column is chosen from the device's system language.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonLanguage : MonoBehaviour
{
    public int languageNumber;
    public Text uiText;

    void Start()
    {
        uiText.text = MultiLanguage(languageNumber);
    }

    public string MultiLanguage(int num)
    {
        string languageSet = string.Empty;

        // Every system language other than Korean or Japanese falls through to the English column.
        // num must be a valid LanguageData index.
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

/*
 * Sets a single UI Text at startup to LanguageData entry 189, in Korean, Japanese or English
 * according to the system language.
 */
using UnityEngine;
using UnityEngine.UI;

public class CuationLanguage : MonoBehaviour
{
    public Text uiText;
    // Use this for initialization
    void Start()
    {
        uiText.text = MultiLanguage(189);
    }

    public string MultiLanguage(int num)
    {
        string languageSet = string.Empty;
      
        // The column is picked by system language, and English is the default for every language
        // except Korean and Japanese.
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

/*
 * Fills three UI Text elements at startup with LanguageData entries 302, 303 and 118, each
 * translated by system language.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestFailureLanguage : MonoBehaviour
{
    public Text[] uiText;
    // Use this for initialization
    void Start()
    {
        // uiText must have at least three elements in this order. The third slot takes entry 118,
        // out of sequence with the first two.
        uiText[0].text = MultiLanguage(302);
        uiText[1].text = MultiLanguage(303);
        uiText[2].text = MultiLanguage(118);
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

/*
 * Sets three TextMesh labels at startup to LanguageData entries 9, 10 and 11. They use the same
 * Korean, Japanese or English selection as the UI Text scripts.
 */
using UnityEngine;

public class SlotMachineLanguage : MonoBehaviour
{
    /// <summary>
    /// These are TextMesh components rather than UI Text. The array needs at least three elements
    /// in this order.
    /// </summary>
    public TextMesh[] tMesh;
    // Use this for initialization
    void Start()
    {
        tMesh[0].text = MultiLanguage(9);
        tMesh[1].text = MultiLanguage(10);
        tMesh[2].text = MultiLanguage(11);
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

/*
 * A pickup that, when the Player-tagged collider enters it, adds gold or points to PlayerData,
 * opens the item window through the PlayerStatusUIView found on the Canvas-tagged object, spawns
 * an effect and destroys itself. isGold and isPoint choose the reward; MultiLanguage supplies the
 * window's localized label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetCoinProcess : MonoBehaviour 
{
    public int monsterLevel;
    public int baseGold;

    public GameObject pickItemFxPrefab;

    PlayerStatusUIView pView;

    public bool isGold = false;
    public bool isPoint = false;

    void Awake()
    {
        pView = GameObject.FindGameObjectWithTag("Canvas").GetComponent<PlayerStatusUIView>();
    }

    void Start()
    {      
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (isGold)
            {
                int gold = GoldProcess();
                pView.GetItemWindowOpen(MultiLanguage(190), gold);
                PlayerData.Instance.playerGold += gold;
                PlayerData.Instance.repairsGold += gold;
                Instantiate(pickItemFxPrefab, transform.position, Quaternion.identity);
                Destroy(transform.gameObject);
            }

            // If both flags are set, both rewards are given, since Destroy takes effect only after
            // the current frame.
            if (isPoint)
            {
                int point = PointProcess();
                pView.GetItemWindowOpen(MultiLanguage(47), point);
                PlayerData.Instance.playerPoint += point;
                Instantiate(pickItemFxPrefab, transform.position, Quaternion.identity);
                Destroy(transform.gameObject);
            }
        }
    }

    int GoldProcess()
    {
        // Random.Range excludes its upper bound, so with baseGold 10 and monsterLevel 5 gold is 15
        // to 19.
        return baseGold + (Random.Range(monsterLevel,monsterLevel + monsterLevel));
    }

    int PointProcess()
    {
        // Returns 1, 2 or 3.
        return Random.Range(1, 4);
    }

    public string MultiLanguage(int num)
    {
        string finalLang = string.Empty;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            // num is a list position into LanguageData, so it must be below that list's count.
            finalLang = DataManager.Instance.eData.LanguageData[num].korLanguage;
        }

        else  if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            finalLang = DataManager.Instance.eData.LanguageData[num].jarLanguage;
        }

        else
        {
            finalLang = DataManager.Instance.eData.LanguageData[num].engLanguage;
        }

        return finalLang;
    }
}

/*
 * Gives crafting materials when the player touches this pickup. Awake caches the status view
 * first, and each trigger hit reads it. On a hit by an object tagged "Player", each true flag
 * draws an amount from randomNumber, shows it in a popup with text from MultiLanguage, adds it to
 * one PlayerData counter, and then calls ItemDestroy. Unity applies Destroy only at the end of the
 * frame, so the rest of the flag checks in the same call still run after the first ItemDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Crafting material pickup: each true flag credits its own counter on contact, with a popup naming
/// the material by language table row.
/// </summary>
public class GetItemProcess : MonoBehaviour 
{
    /// <summary>
    /// Spawned at the pickup's position with no rotation, once for each credited flag.
    /// </summary>
    public GameObject pickItemFxPrefab;    

    /// <summary>
    /// Set in Awake from the object tagged "Canvas". If no such object exists,
    /// FindGameObjectWithTag returns null and Awake throws.
    /// </summary>
    PlayerStatusUIView pView;

    /// <summary>
    /// Shared by all branches. Each branch assigns it before using it, so no amount carries over
    /// from one material to the next.
    /// </summary>
    int itemEx;

    /// <summary>
    /// Set in the inspector. Each flag is tied to one language row and one PlayerData counter
    /// inside OnTriggerEnter.
    /// </summary>
    public bool bone = false;
    public bool head = false;
    public bool rope = false;
    public bool kettle = false;
    public bool bag = false;
    public bool slate = false;
    public bool book = false;
    public bool box = false;
    public bool leather = false;
    public bool canine = false;
    public bool blood = false;
    public bool eye = false;
    public bool hand = false;
    public bool horn = false;
    public bool power = false;
    public bool powerBox = false;
    public bool oil = false;

    void Awake()
    {
        pView = GameObject.FindGameObjectWithTag("Canvas").GetComponent<PlayerStatusUIView>();
    }
    
    void OnTriggerEnter(Collider other)
    {
        // Flags are checked independently, so several true flags credit several materials.
        // ItemDestroy then runs once per flag, calling QuestCheckProcess each time.
        if (other.tag == "Player")
        {
            // Example: randomNumber returns 2, so the popup shows row 159 with 2, and stuffBone
            // grows by 2.
            if (bone) 
            {
                itemEx = randomNumber();
                pView.GetItemWindowOpen(MultiLanguage(159),itemEx);
                PlayerData.Instance.stuffBone += itemEx;
                ItemDestroy();
            }       

            if (head) 
            {
                itemEx = randomNumber();
                pView.GetItemWindowOpen(MultiLanguage(160),itemEx);
                PlayerData.Instance.stuffHead += itemEx;
                ItemDestroy();
            }         

            if (rope) 
            {
                itemEx = randomNumber();
                pView.GetItemWindowOpen(MultiLanguage(163),itemEx);
                PlayerData.Instance.stuffRope += itemEx;
                ItemDestroy();
            }         

            if (kettle) 
            {
                itemEx = randomNumber();
                pView.GetItemWindowOpen(MultiLanguage(164),itemEx);
                PlayerData.Instance.stuffKettle += itemEx;
                ItemDestroy();
            }         

            if (bag) 
            {
                itemEx = randomNumber();
                pView.GetItemWindowOpen(MultiLanguage(165),itemEx);
                PlayerData.Instance.stuffBag += itemEx;
                ItemDestroy();
            }

            // The slate flag credits stuffBoard, so the flag name and the counter name differ
            // here.
            if (slate) 
            {
                itemEx = randomNumber();
                pView.GetItemWindowOpen(MultiLanguage(168),itemEx);
                PlayerData.Instance.stuffBoard += itemEx;
                ItemDestroy();
            }
            if (book) 
            {
                itemEx = randomNumber();
                pView.GetItemWindowOpen(MultiLanguage(169),itemEx);
                PlayerData.Instance.stuffBook += itemEx;
                ItemDestroy();
            }

            if (box) 
            {
                itemEx = randomNumber();
                pView.GetItemWindowOpen(MultiLanguage(170),itemEx);
                PlayerData.Instance.stuffBox += itemEx;
                ItemDestroy();
            }

            if (leather) 
            {
                itemEx = randomNumber();
                pView.GetItemWindowOpen(MultiLanguage(171),itemEx);
                PlayerData.Instance.stuffLeather += itemEx;
                ItemDestroy();
            }

            if (canine) 
            {
                itemEx = randomNumber();
                pView.GetItemWindowOpen(MultiLanguage(174),itemEx);
                PlayerData.Instance.stuffCanine += itemEx;
                ItemDestroy();
            }
            if (blood) 
            {
                itemEx = randomNumber();
                pView.GetItemWindowOpen(MultiLanguage(175),itemEx);
                PlayerData.Instance.stuffBlood += itemEx;
                ItemDestroy();
            }

            if (eye) 
            {
                itemEx = randomNumber();
                pView.GetItemWindowOpen(MultiLanguage(176),itemEx);
                PlayerData.Instance.stuffEye += itemEx;
                ItemDestroy();
            }

            if (hand) 
            {
                itemEx = randomNumber();
                pView.GetItemWindowOpen(MultiLanguage(177),itemEx);
                PlayerData.Instance.stuffHand += itemEx;
                ItemDestroy();
            }

            if (horn) 
            {
                itemEx = randomNumber();
                pView.GetItemWindowOpen(MultiLanguage(178),itemEx);
                PlayerData.Instance.stuffHorn += itemEx;               
                ItemDestroy();
            }

            // The power flag credits stuffpowerBag and reads row 185, while powerBox reads row
            // 184. Row numbers do not follow flag order, so check each pair on its own.
            if (power) 
            {
                itemEx = randomNumber();
                pView.GetItemWindowOpen(MultiLanguage(185), itemEx);
                PlayerData.Instance.stuffpowerBag += itemEx;
                ItemDestroy();
            }

            if (powerBox) 
            {
                itemEx = randomNumber();
                pView.GetItemWindowOpen(MultiLanguage(184), itemEx);
                PlayerData.Instance.stuffpowerBox += itemEx;
                ItemDestroy();
            }

            if (oil) 
            {
                // Example: a draw of 1 makes the popup and stuffMonsterOil both use 3.
                itemEx = randomNumber();
                // Oil always gets 2 extra, for 3 or 4 in total; the shown amount and the credited
                // amount must stay equal.
                pView.GetItemWindowOpen(MultiLanguage(188), itemEx + 2);
                PlayerData.Instance.stuffMonsterOil += itemEx + 2;
                ItemDestroy();
            }
        }       
    }

    /// <summary>
    /// 20% chance of 2, otherwise 1; the two branches that return 1 give the same result. Zero is
    /// never returned.
    /// </summary>
    int randomNumber()
    {
        // The integer Random.Range excludes its upper bound, so this gives 0 to 99. Values 0 to 19
        // give 2, which is 20 out of 100 outcomes.
        int number = Random.Range(0,100);
        int itemCount = 0;

        if (number < 20)
        {
            itemCount = 2;
        }
        if (number >= 20 && number < 50)
        {
            itemCount = 1;
        }

        if (number >= 50)
        {
            itemCount = 1;
        }
        return itemCount;
    }

    /// <summary>
    /// Runs once per true flag, so one touch with two flags set calls QuestCheckProcess twice and
    /// spawns two effects.
    /// </summary>
    void ItemDestroy()
    {
        // Requires a ResultItemProcess on the same object, or this throws before the effect spawns
        // and the object is destroyed.
        transform.GetComponent<ResultItemProcess>().QuestCheckProcess();
        Instantiate(pickItemFxPrefab, transform.position, Quaternion.identity);
        // Destroying an object that is already marked in the same frame just marks it again. That
        // lets the remaining flag branches call this without further checks.
        Destroy(transform.gameObject);
    }

    /// <summary>
    /// Returns the Korean or Japanese column when the system language matches, and the English
    /// column for every other language. Every row number passed in by OnTriggerEnter must exist in
    /// LanguageData.
    /// </summary>
    public string MultiLanguage(int num)
    {
        string finalLang = string.Empty;

        // Application.systemLanguage is read on every call, so a language change takes effect on
        // the next popup.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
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

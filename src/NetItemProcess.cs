/*
 * Turns a trigger collider into a pickup. When an object tagged Player enters, each set flag rolls
 * an amount, shows it in the pickup window under a localized name, and adds it to a PlayerData
 * counter. It then spawns the pickup effect and destroys the item. Most flags take their amount
 * from randomNumber; coin, topaz and chip use fixed ranges, and emerald, sappire and diamond are
 * exactly 1. MultiLanguage picks the name text from DataManager by the system language.
 */
using UnityEngine;

/// <summary>
/// Pickup that grants one resource to the player; set exactly one flag, since each set flag gives
/// its item and calls ItemDestroy again.
/// </summary>
public class NetItemProcess : MonoBehaviour {

    /// <summary>
    /// ItemDestroy spawns this at the item's position with no rotation as a separate object, so it
    /// stays after the item is destroyed.
    /// </summary>
    public GameObject pickItemFxPrefab;
    /// <summary>
    /// Cached once in Awake and used by every branch; if the Canvas object lacks the component,
    /// this stays null and the first pickup throws a NullReferenceException.
    /// </summary>
    NetItemPickUpProcess nPickup;
    /// <summary>
    /// Holds only the amount rolled by the latest branch; each set flag overwrites it, so it never
    /// accumulates across flags or pickups.
    /// </summary>
    int itemEx;

    //공통
    public bool bone;
    public bool head;
    public bool rope;
    public bool kettle;
    public bool bag;
    public bool slate;
    public bool book;
    public bool box;
    public bool leather;

    //몬스터
    public bool canine;
    public bool blood;
    public bool eye;
    public bool hand;
    public bool horn;

    //전력
    public bool power;
    public bool powerBox;
    public bool oil;

    //코인
    public bool coin;
    public bool bullet;
    public bool boom;

    //잼
    public bool topaz;
    public bool ruby;
    public bool emerald;
    public bool sappire;
    public bool diamond;

    //기타
    public bool point;
    public bool chip;

	void Awake () 
    {
        // Needs an object tagged Canvas carrying NetItemPickUpProcess in the scene.
        nPickup = GameObject.FindGameObjectWithTag("Canvas").GetComponent<NetItemPickUpProcess>();
	}
	
    /// <summary>
    /// Unity raises this only when one of the two colliders is a trigger and at least one object
    /// has a Rigidbody; any object not tagged exactly Player is ignored.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            //공통
            if (bone)
            {
                // The same itemEx is shown in the window and added to the counter, so the display
                // matches the grant; the window opens before PlayerData changes.
                itemEx = randomNumber();
                nPickup.GetItemWindowOpen(MultiLanguage(159), itemEx);
                PlayerData.Instance.stuffBone += itemEx;

                ItemDestroy();
            }

            if (head)
            {
                itemEx = randomNumber();
                nPickup.GetItemWindowOpen(MultiLanguage(160), itemEx);
                PlayerData.Instance.stuffHead += itemEx;

                ItemDestroy();
            }

            if (rope)
            {
                itemEx = randomNumber();
                nPickup.GetItemWindowOpen(MultiLanguage(163), itemEx);
                PlayerData.Instance.stuffRope += itemEx;

                ItemDestroy();
            }

            if (kettle)
            {
                itemEx = randomNumber();
                nPickup.GetItemWindowOpen(MultiLanguage(164), itemEx);
                PlayerData.Instance.stuffKettle += itemEx;

                ItemDestroy();
            }

            if (bag)
            {
                itemEx = randomNumber();
                nPickup.GetItemWindowOpen(MultiLanguage(165), itemEx);
                PlayerData.Instance.stuffBag += itemEx;

                ItemDestroy();
            }

            if (slate)
            {
                itemEx = randomNumber();
                nPickup.GetItemWindowOpen(MultiLanguage(168), itemEx);
                // Slate amounts are credited to stuffBoard.
                PlayerData.Instance.stuffBoard += itemEx;

                ItemDestroy();
            }

            if (book)
            {
                itemEx = randomNumber();
                nPickup.GetItemWindowOpen(MultiLanguage(169), itemEx);
                PlayerData.Instance.stuffBook += itemEx;

                ItemDestroy();
            }

            if (box)
            {
                itemEx = randomNumber();
                nPickup.GetItemWindowOpen(MultiLanguage(170), itemEx);
                PlayerData.Instance.stuffBox += itemEx;

                ItemDestroy();
            }

            if (leather)
            {
                itemEx = randomNumber();
                nPickup.GetItemWindowOpen(MultiLanguage(171), itemEx);
                PlayerData.Instance.stuffLeather += itemEx;

                ItemDestroy();
            }

            //몬스터
            if (canine)
            {
                itemEx = randomNumber();
                nPickup.GetItemWindowOpen(MultiLanguage(174), itemEx);
                PlayerData.Instance.stuffCanine += itemEx;

                ItemDestroy();
            }

            if (blood)
            {
                itemEx = randomNumber();
                nPickup.GetItemWindowOpen(MultiLanguage(175), itemEx);
                PlayerData.Instance.stuffBlood += itemEx;

                ItemDestroy();
            }

            if (eye)
            {
                itemEx = randomNumber();
                nPickup.GetItemWindowOpen(MultiLanguage(176), itemEx);
                PlayerData.Instance.stuffEye += itemEx;

                ItemDestroy();
            }

            if (hand)
            {
                itemEx = randomNumber();
                nPickup.GetItemWindowOpen(MultiLanguage(177), itemEx);
                PlayerData.Instance.stuffHand += itemEx;

                ItemDestroy();
            }

            if (horn)
            {
                itemEx = randomNumber();
                nPickup.GetItemWindowOpen(MultiLanguage(178), itemEx);
                PlayerData.Instance.stuffHorn += itemEx;

                ItemDestroy();
            }

            //전력
            if (power)
            {
                itemEx = randomNumber();
                nPickup.GetItemWindowOpen(MultiLanguage(185), itemEx);
                // The power flag uses text 185 and credits stuffpowerBag, while powerBox below
                // uses text 184 and stuffpowerBox.
                PlayerData.Instance.stuffpowerBag += itemEx;

                ItemDestroy();
            }

            if (powerBox)
            {
                itemEx = randomNumber();
                nPickup.GetItemWindowOpen(MultiLanguage(184), itemEx);
                PlayerData.Instance.stuffpowerBox += itemEx;

                ItemDestroy();
            }

            if (oil)
            {
                itemEx = randomNumber();
                nPickup.GetItemWindowOpen(MultiLanguage(188), itemEx);
                PlayerData.Instance.stuffMonsterOil += itemEx;

                ItemDestroy();
            }

            //코인
            if (coin)
            {
                // Coins give 10 to 50; the int max is exclusive.
                itemEx = Random.Range(10, 51);
                nPickup.GetItemWindowOpen(MultiLanguage(190), itemEx);
                PlayerData.Instance.playerGold += itemEx;

                ItemDestroy();
            }

            if (bullet)
            {
                itemEx = randomNumber();
                // Although grouped with coin, bullet and boom use randomNumber and so give only 1
                // or 2.
                nPickup.GetItemWindowOpen(MultiLanguage(148), itemEx);
                PlayerData.Instance.bullet += itemEx;

                ItemDestroy();
            }

            if (boom)
            {
                itemEx = randomNumber();
                nPickup.GetItemWindowOpen(MultiLanguage(147), itemEx);
                PlayerData.Instance.boom += itemEx;

                ItemDestroy();
            }
            //잼
            if (topaz)
            {
                // Topaz gives 1 to 3.
                itemEx = Random.Range(1, 4);
                nPickup.GetItemWindowOpen(MultiLanguage(15), itemEx);
                PlayerData.Instance.gemTopas += itemEx;

                ItemDestroy();
            }

            if (ruby)
            {
                // Ruby gives 1 or 2 through randomNumber, while emerald, sappire and diamond below
                // always give exactly 1.
                itemEx = randomNumber();
                nPickup.GetItemWindowOpen(MultiLanguage(142), itemEx);
                PlayerData.Instance.gemRubby += itemEx;

                ItemDestroy();
            }

            if (emerald)
            {
                itemEx = 1;
                nPickup.GetItemWindowOpen(MultiLanguage(143), itemEx);
                PlayerData.Instance.gemEmerald += itemEx;

                ItemDestroy();
            }

            if (sappire)
            {
                itemEx = 1;
                nPickup.GetItemWindowOpen(MultiLanguage(144), itemEx);
                PlayerData.Instance.gemSapair += itemEx;

                ItemDestroy();
            }

            if (diamond)
            {
                itemEx = 1;
                nPickup.GetItemWindowOpen(MultiLanguage(145), itemEx);
                PlayerData.Instance.gemDiamond += itemEx;

                ItemDestroy();
            }
            //기타
            if (point)
            {
                itemEx = randomNumber();
                nPickup.GetItemWindowOpen(MultiLanguage(47), itemEx);
                // Points use the same 1-or-2 roll as most materials.
                PlayerData.Instance.playerPoint += itemEx;

                ItemDestroy();
            }

            if (chip)
            {
                // Chips give 1 to 10.
                itemEx = Random.Range(1, 11);
                nPickup.GetItemWindowOpen(MultiLanguage(191), itemEx);
                PlayerData.Instance.playerChip += itemEx;

                ItemDestroy();
            }
        }
    }

    /// <summary>
    /// Returns 2 with 30 % chance, otherwise 1; it never returns 0.
    /// </summary>
    int randomNumber()
    {
        // Integer Random.Range excludes 100, so ran is 0 to 99 and the 30 values below 30 form the
        // 30 % case; e.g. ran 29 gives 2 and ran 30 gives 1.
        int ran = Random.Range(0, 100);
        int count = 0;

        //30퍼센트
        if (ran < 30)
        {
            count = 2;
        }

        // This test is the exact complement of the one above, so the starting value of count is
        // always replaced.
        if( ran >= 30)
        {
            count = 1;
        }

        return count;
    }

    void ItemDestroy()
    {
        // The effect is created before Destroy so it appears at the item's last position; as its
        // own object, it is not removed with the item.
        Instantiate(pickItemFxPrefab, transform.position, Quaternion.identity);
        // Destroy runs at the end of the frame, so later flag checks in the same trigger still
        // execute.
        Destroy(transform.gameObject);
    }

    /// <summary>
    /// Works the same way as NetDondonProcess.MultiLanguage: num must be a valid LanguageData
    /// index, and Application.systemLanguage chooses between korLanguage, jarLanguage and
    /// engLanguage.
    /// </summary>
    public string MultiLanguage(int num)
    {

        string text = string.Empty;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            text = DataManager.Instance.eData.LanguageData[num].korLanguage;

        }

        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            text = DataManager.Instance.eData.LanguageData[num].jarLanguage;
        }

        else
        {
            text = DataManager.Instance.eData.LanguageData[num].engLanguage;
        }

        return text;
    }
}

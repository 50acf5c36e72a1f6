/*
 * Redeems coupon codes typed into an input field against the serial lists in the EquipmentData
 * asset. Three scans each set a flag when the code appears in their table. CheckCouponButton then
 * grants 1500 points, 10000 chips or 150 normal kits for the first flagged category, checked in
 * that order, whose PlayerData flag is still 0. Granting sets getPoint, getChip or getKit to 1, so
 * each category is granted once per player and later matches only show the already-granted
 * message. OnEnable clears the flags and texts each time the window is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class CouponInputProcess : MonoBehaviour {

    public ButtonManager bmanager;
    public GameObject couponInputWindow;                        // 쿠폰 입력창
    public GameObject getItemRoot;                              // 아이템 획득창
    public Text itemName;                                       // 아이템 이름
    public Text itemCount;                                      // 아이템 개수 
    public GameObject cautionWindow;                            // 경고창
    public Text cautionText;                                    // 경고창 내용
    public InputField inputCouponNumber;                        // 쿠폰 인력창
    public string couponNumber;                                 // 쿠폰 일련번호

    EquipmentData eData;
    public bool isPointCheck;
    public bool isKitCheck;
    public bool isChipCheck;

	void Awake()
	{
	    // The serial tables are read from this asset; the as-cast leaves eData null if the asset
	    // is not EquipmentData.
	    eData = Resources.Load("Data/GameData") as EquipmentData;
	}

    /// <summary>
    /// Resets on every open so a match from a previous visit cannot grant an item.
    /// </summary>
    void OnEnable()
    {
        isPointCheck = false;
        isKitCheck = false;
        isChipCheck = false;
        cautionText.text = string.Empty;
        inputCouponNumber.text = string.Empty;
    }

    public void CheckCouponButton()     // 쿠폰 확인 버튼을 눌렀을 시
    {
        // Ignores presses while a warning is showing; the caution window must be closed before
        // another try.
        if (cautionWindow.activeSelf)
            return;

        // An empty field shows a warning and skips the scans.
        if (inputCouponNumber.text == string.Empty)
        {
            cautionText.text = "번호를 입력하세요.";
            cautionWindow.SetActive(true);
            return;
        }

        couponNumber = inputCouponNumber.text;

        // All three scans run, so a code found in several tables sets several flags; the if/else
        // chain below then grants only one of them.
        IndiNumberCheck();
        plusNumberCheck();
        ZziNumberCheck();

        // Example: a code found in any IndiGameData row with getPoint 0 adds 1500 points and sets
        // getPoint to 1; entering the same code again reaches the already-granted branch.
        if (isPointCheck && PlayerData.Instance.getPoint == 0)
        {
            Debug.Log("포인트 1500을 획득");
            isPointCheck = false;
            PlayerData.Instance.getPoint = 1;
            PlayerData.Instance.playerPoint += 1500;
            itemName.text = "포인트";
            itemCount.text = "1500";
            getItemRoot.SetActive(true);
            cautionText.text = string.Empty;
            inputCouponNumber.text = string.Empty;
            couponInputWindow.SetActive(false);
            // The grant closes the coupon window, shows the item window and calls the button
            // manager's X-button handler.
            bmanager.XButtonEvent();
        }

        else if (isChipCheck && PlayerData.Instance.getChip == 0)
        {
            Debug.Log("칩 10000 획득");
            isChipCheck = false;
            PlayerData.Instance.getChip = 1;
            PlayerData.Instance.playerChip += 10000;
            itemName.text = "칩";
            itemCount.text = "10000";
            getItemRoot.SetActive(true);
            cautionText.text = string.Empty;
            inputCouponNumber.text = string.Empty;
            couponInputWindow.SetActive(false);
            bmanager.XButtonEvent();
        }

        else if (isKitCheck && PlayerData.Instance.getKit == 0)
        {
            Debug.Log("일반 강화 키트 150개 획득");
            isKitCheck = false;
            PlayerData.Instance.getKit = 1;
            PlayerData.Instance.normalKit += 150;
            itemName.text = "일반강화키트";
            itemCount.text = "150";
            getItemRoot.SetActive(true);
            cautionText.text = string.Empty;
            inputCouponNumber.text = string.Empty;
            couponInputWindow.SetActive(false);
            bmanager.XButtonEvent();
        }

        // 여기서부터 이미 카운트 획득되어 있는짓임, 집계용

        else if (isPointCheck && PlayerData.Instance.getPoint == 1)
        {
            // Reached only when the matching category was already granted; the warning is shown
            // and its flag is cleared for the next attempt.
            cautionText.text = "이미 아이템이 지급되어 사용할 수 없습니다.";
            cautionWindow.SetActive(true);
            isPointCheck = false;
        }

        else if (isChipCheck && PlayerData.Instance.getChip == 1)
        {
            cautionText.text = "이미 아이템이 지급되어 사용할 수 없습니다.";
            cautionWindow.SetActive(true);
            isChipCheck = false;
        }

        else if (isKitCheck && PlayerData.Instance.getKit == 1)
        {
            cautionText.text = "이미 아이템이 지급되어 사용할 수 없습니다.";
            cautionWindow.SetActive(true);
            isKitCheck = false;
        }

        else
        {
            // No table matched the code; no flag was set, so only the warning is shown.
            cautionText.text = "일치하는 번호가 없습니다.";
            cautionWindow.SetActive(true);
        }
    }

    void IndiNumberCheck()
    {
        // Checks all ten serial fields of every row without stopping early; once any field
        // matches, the flag stays true.
        for (int i = 0; i < eData.IndiGameData.Count; i++)
        {
            if (eData.IndiGameData[i].indiGameSirial01 == couponNumber)
            {
                isPointCheck = true;
            }

            if (eData.IndiGameData[i].indiGameSirial02 == couponNumber)
            {
                isPointCheck = true;
            }

            if (eData.IndiGameData[i].indiGameSirial03 == couponNumber)
            {
                isPointCheck = true;
            }

            if (eData.IndiGameData[i].indiGameSirial04 == couponNumber)
            {
                isPointCheck = true;
            }

            if (eData.IndiGameData[i].indiGameSirial05 == couponNumber)
            {
                isPointCheck = true;
            }

            if (eData.IndiGameData[i].indiGameSirial06 == couponNumber)
            {
                isPointCheck = true;
            }

            if (eData.IndiGameData[i].indiGameSirial07 == couponNumber)
            {
                isPointCheck = true;
            }

            if (eData.IndiGameData[i].indiGameSirial08 == couponNumber)
            {
                isPointCheck = true;
            }

            if (eData.IndiGameData[i].indiGameSirial09 == couponNumber)
            {
                isPointCheck = true;
            }

            if (eData.IndiGameData[i].indiGameSirial10 == couponNumber)
            {
                isPointCheck = true;
            }
        }
    }

    void plusNumberCheck()
    {
        // Compares the code with the five serial fields of each row; a match sets the chip flag.
        for (int i = 0; i < eData.PlusGameData.Count; i++)
        {
            if (eData.PlusGameData[i].plusGameSirial01 == couponNumber)
            {
                isChipCheck = true;
            }

            if (eData.PlusGameData[i].plusGameSirial02 == couponNumber)
            {
                isChipCheck = true;
            }

            if (eData.PlusGameData[i].plusGameSirial03 == couponNumber)
            {
                isChipCheck = true;
            }

            if (eData.PlusGameData[i].plusGameSirial04 == couponNumber)
            {
                isChipCheck = true;
            }

            if (eData.PlusGameData[i].plusGameSirial05 == couponNumber)
            {
                isChipCheck = true;
            }
        }
    }

    void ZziNumberCheck()
    {
        for (int i = 0; i < eData.ZziGameData.Count; i++)
        {
            // Each row holds a single serial; a match in any row sets the kit flag.
            if (eData.ZziGameData[i].zziGameSirial == couponNumber)
            {
                isKitCheck = true;
            }
        }
    }
}

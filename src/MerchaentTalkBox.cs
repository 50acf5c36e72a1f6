/******************************************************************
 * MerchaentTalkBox.cs
 * 상인 머리위 말풍선
 * 팝니다!! 팝니다!!
 *******************************************************************/
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Speech bubble over the merchant that blinks on a six-second cycle and hides while the
/// ButtonManager reports a collision.
/// </summary>
public class MerchaentTalkBox : MonoBehaviour {

    public GameObject talkBox;
    public Text uiText;
    private float talkTimer = 0f;

    private ButtonManager bManager;

    void Awake()
    {
        bManager = GameObject.FindGameObjectWithTag("ButtonManager").GetComponent<ButtonManager>();
    }

    // Use this for initialization
    void Start()
    {
        MultiLanguageShow();
    }

    // Update is called once per frame
    void Update()
    {
        // A collision hides the bubble and sets the timer to 5. Once the collision ends, the
        // bubble stays hidden about one more second, then the timer wraps to 0 and it reappears.
        if (bManager.isCollider)
        {
            talkBox.SetActive(false);
            talkTimer = 5f;
        }
        else
        {
            //3초간만 보여지게 해준다
            if (talkTimer <= 3f)
            {
                talkBox.SetActive(true);
            }
            // Without a collision, the bubble shows for 3 seconds and hides for 3.
            if (talkTimer > 3f)
            {
                talkBox.SetActive(false);
            }
            //6초후 루프 시작
            if (talkTimer >= 6f)
            {
                talkTimer = 0f;
            }
            // 타이머
            talkTimer += Time.deltaTime;
        }
    }

    public void MultiLanguageShow()
    {
        // Picks the text once from the system language, with English for all others.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            this.uiText.text = "아이템 팝니다!!!";
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            this.uiText.text = "アイテムを買ってください!!!";
        }
        else
        {
            this.uiText.text = "Please buy items!!!";
        }
    }
}

/*
 * Fills three event-window labels once in Start from the device's system language: Korean,
 * Japanese, or English for every other language.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventWindowMultiLanguage : MonoBehaviour {

    public Text[] uiText;

    void Start () {

        // uiText needs at least three entries, assigned as title, heading and body text.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            uiText[0].text = "고블린의 탑";
            uiText[1].text = "이벤트 !!!";
            uiText[2].text = "신규 플레이어\n500포인트 추가 지급";
        }

        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            uiText[0].text = "ゴブリンの塔";
            uiText[1].text = "イベント !!!";
            uiText[2].text = "新規ユーザー\n500ポイント支給";
        }

        else
        {
            uiText[0].text = "Tower of Goblin";
            uiText[1].text = "EVENT!!!";
            uiText[2].text = "New user\n500 points paid";
        }
    }
}

/*
 * On click, passes this object's Message to the CardGame component on its parent, which must
 * exist.
 */
using UnityEngine;

public class GameButton : MonoBehaviour {
    /********************************************
     * 카드 게임 버튼의 Message 정보를 받아옴
    /*******************************************/
    public string Message;

    private void OnMouseDown()
    {
        transform.parent.gameObject.GetComponent<CardGame>().OnButton(Message);
    }
}

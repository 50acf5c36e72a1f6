/*
 * Shows a localized notice that the game cannot be exited in the PvP area. On Android, holding
 * Escape (the back button) opens the notice window.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetEndGameProcess : MonoBehaviour {

    public Text endGameText;
    public GameObject endGameWindow;
	void Start () 
    {
        MultiLanguageEnd();
	}
	
	void Update () 
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // GetKey stays true on every frame the key is held, so the window is activated again
            // each frame.
            if (Input.GetKey(KeyCode.Escape))
            {
                endGameWindow.SetActive(true);
            }
        }
	}

    public void MultiLanguageEnd()
    {
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            endGameText.text = "PvP 지역에선 종료할 수 없습니다.";

        }

        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            endGameText.text = "PvPエリアでは終了することができません.";
        }

        else
        {
            endGameText.text = "Can not exit in PvP region.";
        }
    }
}

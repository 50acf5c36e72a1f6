/*
 * Drives a quit-confirmation window. On Android, holding Escape pauses the game by setting
 * Time.timeScale to 0 and shows the window, whose text is set once at Start from the system
 * language. The No button restores a time scale of 1 and hides the window. The Yes button signs
 * out of Google Play Games when a network is reachable, then quits. OnApplicationQuit also signs
 * out an authenticated user, and sign-out is skipped for all three Chinese system languages.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
public class EndGameProcess : MonoBehaviour
{
    public Text endGameText;
    public GameObject endGameWindow;


    void Start()
    {
        MultiLanguageEnd();
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android) //안드일때만(드로드, IOS는 스스로 윈도우 창 가지고 있음)
        {
            // GetKey is true on every frame the key is held, so the pause and the window
            // activation repeat each frame; repeating them changes nothing.
            if (Input.GetKey(KeyCode.Escape))
            {
                Time.timeScale = 0;
                endGameWindow.SetActive(true);
            }
        }
    }

    public void MultiLanguageEnd()
    {
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            endGameText.text = "게임을 종료하시겠습니까?";
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            endGameText.text = "ゲームを終了しますか?";
        }
        else
        {
            endGameText.text = "Do you want to end the game?";
        }
    }

    public void EndGameNoButton()
    {
        Time.timeScale = 1;
        endGameWindow.SetActive(false);
    }

    public void EndGameYesButton()
    {
        // Both reachable states sign out before quitting; with no connection the app quits
        // directly.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // 인터넷 없음
            Application.Quit();
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            //  WWAN에 연결됨
            OnLogOut();
            Application.Quit();
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            // WiFi 또는 랜 선을 통해 연결됨 
            OnLogOut();
            Application.Quit();
        }
    }

    void OnApplicationQuit()
    {
        if (Social.localUser.authenticated)
        {
            // Quitting from EndGameYesButton also reaches here, so sign-out is attempted again if
            // the user still reports as authenticated.
            OnLogOut();
        }
    }

    public void OnLogOut()
    {
        // Google Play Games 로그아웃
        if (Application.systemLanguage == SystemLanguage.Chinese)  //불법이라 로그인 안되어있음( 로그인 프롬프트가 생겨서 에러남)
        {
            return;
        }
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified)  //불법이라 로그인 안되어있음( 로그인 프롬프트가 생겨서 에러남)
        {
            return;
        }
        if (Application.systemLanguage == SystemLanguage.ChineseTraditional)  //불법이라 로그인 안되어있음( 로그인 프롬프트가 생겨서 에러남)
        {
            return;
        }
        ((PlayGamesPlatform)Social.Active).SignOut();
    }
}

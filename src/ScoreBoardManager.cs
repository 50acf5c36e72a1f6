/*
 * Signs in to Google Play Games with the same steps as ScoreBoard.LogIn, skipping Chinese system
 * languages; the result is only logged.
 */
using UnityEngine;
using GooglePlayGames;

public class ScoreBoardManager : MonoBehaviour
{
    void Start()
    {

    }

    // 로그인
    public void LogIn()
    {
        if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            return;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            return;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            return;
        }
        PlayGamesPlatform.Activate();
        // Activate must come first so Social.localUser is the Play Games user being authenticated.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Login Sucess");
            }
            else
            {
                Debug.Log("Login failed");
            }
        });
    }
}

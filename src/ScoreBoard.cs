/*
 * Connects to Google Play Games and shows or updates five leaderboards, one per PlayerData value,
 * whose IDs are set in the five string fields. LogIn activates the platform and authenticates the
 * user. The show methods cast Social.Active to PlayGamesPlatform, so they need LogIn to have
 * activated it first. The report methods do nothing unless the user is authenticated, and Chinese
 * system languages skip both login and logout.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class ScoreBoard : MonoBehaviour {

    /// <summary>
    /// IDs pair up as: leaderboard gold, 02 chips, 03 stuffPoint, 04 hiScore, 05 winPoint.
    /// </summary>
    public string leaderboard;
    public string leaderboard02;
    public string leaderboard03;
    public string leaderboard04;
    public string leaderboard05;
    
    void Start()
    {

    }

    // 로그인
    public void LogIn()
    {
        // All three Chinese language values return before Activate, so no platform is set up for
        // them.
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
        // The callback only logs; nothing else reacts to a failed sign-in.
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

    /// <summary>
    /// Opens the board for the given ID; the explicit cast throws if Social.Active is not the Play
    /// Games platform.
    /// </summary>
    public void OnShowLeaderBoardGold()
    {
        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboard);
    }

    public void OnShowLeaderBoardChip()
    {
        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboard02);
    }

    public void OnShowLeaderBoardStuffPoint()
    {
        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboard03);
    }

    public void OnShowLeaderBoardHighScore()
    {
        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboard04);
    }

    public void OnShowLeaderBoardWinPoint()
    {
        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboard05);
    }

    // 리더보드에 스코어 등록하는 메서드
    public void OnAddScoreToLeaderBoradGold()
    {
    
        // An unauthenticated call returns with nothing sent; the score is read at call time and
        // widened to the long that ReportScore takes.
        if (Social.localUser.authenticated)
        {
            // 스코어를 리더보드에 등록함
            Social.ReportScore(PlayerData.Instance.playerGold, leaderboard, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("Update Score Success");
                }
                else
                {
                    Debug.Log("Update Score Fail");
                }
            });
        }
    }

    public void OnAddScoreToLeaderBoradChip()
    {

        if (Social.localUser.authenticated)
        {
            // 스코어를 리더보드에 등록함
            Social.ReportScore(PlayerData.Instance.playerChip, leaderboard02, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("Update Score Success");
                }
                else
                {
                    Debug.Log("Update Score Fail");
                }
            });
        }
    }

    public void OnAddScoreToLeaderBoradStuffPoint()
    {
        
        if (Social.localUser.authenticated)
        {
            // 스코어를 리더보드에 등록함
            Social.ReportScore(PlayerData.Instance.stuffPoint, leaderboard03, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("Update Score Success");
                }
                else
                {
                    Debug.Log("Update Score Fail");
                }
            });
        }
    }

    public void OnAddScoreToLeaderBoradHighScore()
    {
        
        if (Social.localUser.authenticated)
        {
            // 스코어를 리더보드에 등록함
            Social.ReportScore(PlayerData.Instance.hiScore, leaderboard04, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("Update Score Success");
                }
                else
                {
                    Debug.Log("Update Score Fail");
                }
            });
        }
    }

    public void OnAddScoreToLeaderBoradWinPoint()
    {
        
        if (Social.localUser.authenticated)
        {
            // 스코어를 리더보드에 등록함
            Social.ReportScore(PlayerData.Instance.winPoint, leaderboard05, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("Update Score Success");
                }
                else
                {
                    Debug.Log("Update Score Fail");
                }
            });
        }

    }

    /// <summary>
    /// Signs out on quit only for an authenticated user.
    /// </summary>
    void OnApplicationQuit()
    {
        // 게임앱이 종료될때 로그인 되있다면 로그아웃 처리
        if (Social.localUser.authenticated)
        {
            OnLogOut();
        }
    }

    // 로그아웃
    public void OnLogOut()
    {
        // Mirrors the language check in LogIn, so Chinese languages never reach SignOut.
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
        ((PlayGamesPlatform)Social.Active).SignOut();
    }
}

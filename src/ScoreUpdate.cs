/*
 * Each time this object is enabled it pushes all five PlayerData scores through sBoard, unless the
 * system language is Chinese. Each report is skipped when no user is authenticated, so enabling
 * before login sends nothing.
 */
using UnityEngine;
using GooglePlayGames;

public class ScoreUpdate : MonoBehaviour
{
    public ScoreBoard sBoard;

    void Awake()
    {
        
    }

    void OnEnable()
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
        sBoard.OnAddScoreToLeaderBoradGold();
        sBoard.OnAddScoreToLeaderBoradChip();
        sBoard.OnAddScoreToLeaderBoradStuffPoint();
        sBoard.OnAddScoreToLeaderBoradHighScore();
        sBoard.OnAddScoreToLeaderBoradWinPoint();
    }
}

// The town's score objects: ScoreBoard (the leaderboard buttons, in the ranking window),
// ScoreBoardManager, ScoreUpdate on the ranking window (ButtonManager's when the town has one) and
// the quit dialog EndGameProcess.
// The host plays an Android phone for the word "escape", which presses the back key for a frame;
// the sign-in words print whether the player is signed in.
using System;
using System.Linq;
using UnityEngine;

public static class ScoreScene
{
    public static void Build()
    {
        var board = Scene.Add<ScoreBoard>("ScoreBoard");
        board.leaderboard = "gold";
        board.leaderboard02 = "chips";
        board.leaderboard03 = "stuffPoints";
        board.leaderboard04 = "highScore";
        board.leaderboard05 = "winPoints";
        Scene.Add<ScoreBoardManager>("ScoreBoardManager");
        ButtonManager town = Scene.Live<ButtonManager>().FirstOrDefault();
        GameObject ranking = town != null ? town.RankingWindowRoot : Scene.Object("RankingWindowRoot");
        bool open = ranking.activeSelf;
        ranking.SetActive(false);
        ranking.AddComponent<ScoreUpdate>().sBoard = board;
        ranking.SetActive(open);
        // The leaderboard buttons sit in the ranking window.
        foreach (System.Reflection.MethodInfo button in typeof(ScoreBoard).GetMethods().Where(m => m.DeclaringType == typeof(ScoreBoard) && m.GetParameters().Length == 0))
            Scene.Sit(button.Name, ranking);
        EndGameProcess end = Scene.Add<EndGameProcess>("EndGameProcess");
        end.endGameWindow.SetActive(false);
        Scene.Sit(end, "EndGameNoButton:endGameWindow EndGameYesButton:endGameWindow");

        Application.platform = RuntimePlatform.Android;
        Scene.Words["escape"] = _ => { Input.Hold(KeyCode.Escape, true); Host.Frame(); Input.Hold(KeyCode.Escape, false); };
        foreach (string handler in new[] { "LogIn", "OnLogOut", "EndGameYesButton" })
            Scene.Words[handler] = _ => { Scene.Click(handler); Console.WriteLine("  signed in: " + Social.localUser.authenticated); };
    }
}

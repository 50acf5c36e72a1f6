/*
 * Exercises the town's score and quit objects against a swappable Social platform. The constructor
 * fixes language and network, resets Social.Active to Local, and builds a ScoreBoard whose five
 * leaderboard ids carry a fresh GUID prefix, plus a ScoreUpdate on an inactive ranking window.
 * Dispose undoes the static state the tests change: the Play Games session, the platform, the held
 * Escape key and timeScale. Shown captures what a leaderboard display method writes to the
 * console, so the tests can compare the text. QuitDialog builds the quit dialog on a chosen
 * platform and runs its first frame.
 */
using System;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

/// <summary>The town's score objects (ScoreBoard, ScoreBoardManager, ScoreUpdate) and the quit dialog.</summary>
public class ScoreTests : IDisposable
{
    readonly PlayerData p = World.Boot();
    readonly RuntimePlatform device = Application.platform;
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own 32-digit id and its
    /// leaderboard entries can't mix with those of another test.
    /// </summary>
    readonly string id = Guid.NewGuid().ToString("N");
    readonly ScoreBoard board;
    readonly GameObject ranking;

    public ScoreTests()
    {
        // Language, reachability and the active social platform are all static, which is why
        // Dispose resets what the tests change.
        Application.systemLanguage = SystemLanguage.English;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Social.Active = new Local();
        board = Scene.Add<ScoreBoard>("ScoreBoard");
        board.leaderboard = id + "gold";
        board.leaderboard02 = id + "chips";
        board.leaderboard03 = id + "stuff";
        board.leaderboard04 = id + "high";
        board.leaderboard05 = id + "win";
        ranking = Scene.Object("RankingWindowRoot");
        // The window starts hidden, so ScoreUpdate's work happens only when a test calls
        // SetActive(true).
        ranking.SetActive(false);
        ranking.AddComponent<ScoreUpdate>().sBoard = board;
    }

    public void Dispose()
    {
        (Social.Active as PlayGamesPlatform)?.SignOut();
        // Local is restored after sign-out so the next test again starts with Play Games inactive.
        Social.Active = new Local();
        Application.platform = device;
        Input.Hold(KeyCode.Escape, false);
        Time.timeScale = 1;
    }

    static string Shown(Action show)
    {
        TextWriter was = Console.Out;
        var shown = new StringWriter();
        Console.SetOut(shown);
        // The finally restores the previous writer even if show throws, so a failing call can't
        // leave later console output captured.
        try { show(); } finally { Console.SetOut(was); }
        return shown.ToString().Trim();
    }

    static EndGameProcess QuitDialog(RuntimePlatform platform)
    {
        // The platform is set before the dialog is built and its first frame runs; Android is the
        // platform where Escape opens the dialog.
        Application.platform = platform;
        EndGameProcess end = Scene.Add<EndGameProcess>("EndGameProcess");
        end.endGameWindow.SetActive(false);
        Host.Frame();
        return end;
    }

    [Fact]
    public void EitherLogInActivatesGooglePlayGamesAndSignsIn()
    {
        board.LogIn();
        Assert.True(Social.Active is PlayGamesPlatform && Social.localUser.authenticated);

        ((PlayGamesPlatform)Social.Active).SignOut();
        // Resetting to Local between the two calls shows that ScoreBoardManager.LogIn activates
        // Play Games on its own.
        Social.Active = new Local();
        Scene.Add<ScoreBoardManager>("ScoreBoardManager").LogIn();
        Assert.True(Social.Active is PlayGamesPlatform && Social.localUser.authenticated);
    }

    [Theory]
    [InlineData(SystemLanguage.Chinese)]
    [InlineData(SystemLanguage.ChineseSimplified)]
    [InlineData(SystemLanguage.ChineseTraditional)]
    public void ChineseSystemsSkipSignInAndSignOut(SystemLanguage language)
    {
        Application.systemLanguage = language;

        board.LogIn();
        Scene.Add<ScoreBoardManager>("ScoreBoardManager").LogIn();
        board.OnLogOut();
        QuitDialog(RuntimePlatform.Android).OnLogOut();

        // On every Chinese variant, none of the four calls activates Play Games or authenticates
        // the user.
        Assert.False(Social.Active is PlayGamesPlatform || Social.localUser.authenticated);
    }

    [Fact]
    public void OpeningTheRankingWindowReportsTheFiveScores()
    {
        board.LogIn();
        (p.playerGold, p.playerChip, p.stuffPoint, p.hiScore, p.winPoint) = (700, 60, 5, 9000, 3);

        // The test expects that showing the ranking window reports all five scores, each to its
        // own leaderboard.
        ranking.SetActive(true);

        Assert.Equal($"Leaderboard {id}gold: 700", Shown(board.OnShowLeaderBoardGold));
        Assert.Equal($"Leaderboard {id}chips: 60", Shown(board.OnShowLeaderBoardChip));
        Assert.Equal($"Leaderboard {id}stuff: 5", Shown(board.OnShowLeaderBoardStuffPoint));
        Assert.Equal($"Leaderboard {id}high: 9000", Shown(board.OnShowLeaderBoardHighScore));
        Assert.Equal($"Leaderboard {id}win: 3", Shown(board.OnShowLeaderBoardWinPoint));
    }

    [Fact]
    public void ScoresReportedBeforeSignInGoNowhere()
    {
        p.playerGold = 700;
        ranking.SetActive(true);
        board.OnAddScoreToLeaderBoradGold();

        // The gold score was reported before sign-in, so after LogIn the leaderboard still has no
        // score.
        board.LogIn();

        Assert.Equal($"Leaderboard {id}gold: no score", Shown(board.OnShowLeaderBoardGold));
    }

    [Fact]
    public void SigningOutEndsTheSessionAndTheLeaderboardSaysSo()
    {
        board.LogIn();
        p.playerGold = 40;
        board.OnAddScoreToLeaderBoradGold();

        // Signing out after a report means the display reports the session state, not the earlier
        // score.
        board.OnLogOut();

        Assert.False(Social.localUser.authenticated);
        Assert.Equal($"Leaderboard {id}gold: not signed in", Shown(board.OnShowLeaderBoardGold));
    }

    [Fact]
    public void EscapeOnAndroidPausesAndOpensTheQuitDialogAndNoResumes()
    {
        EndGameProcess end = QuitDialog(RuntimePlatform.Android);
        Assert.Equal("Do you want to end the game?", end.endGameText.text);

        // Escape is held for exactly one frame; the dialog pauses the game by setting timeScale to
        // 0.
        Input.Hold(KeyCode.Escape, true);
        Host.Frame();
        Input.Hold(KeyCode.Escape, false);
        Assert.Equal((0f, true), (Time.timeScale, end.endGameWindow.activeSelf));

        // No hides the dialog and sets timeScale back to 1.
        end.EndGameNoButton();
        Assert.Equal((1f, false), (Time.timeScale, end.endGameWindow.activeSelf));
    }

    [Fact]
    public void EscapeElsewhereThanAndroidOpensNothing()
    {
        EndGameProcess end = QuitDialog(RuntimePlatform.WindowsPlayer);

        Input.Hold(KeyCode.Escape, true);
        Host.Frame();

        Assert.Equal((1f, false), (Time.timeScale, end.endGameWindow.activeSelf));
    }

    [Fact]
    public void YesSignsOutAndQuits()
    {
        EndGameProcess end = QuitDialog(RuntimePlatform.Android);
        board.LogIn();

        // Yes signs out at once, while the objects go only after the next frame; Unity's
        // overloaded == then makes the destroyed dialog and board compare equal to null.
        end.EndGameYesButton();
        Assert.False(Social.localUser.authenticated);
        Host.Frame();

        Assert.True(end == null && board == null);
    }
}

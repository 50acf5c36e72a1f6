// The town's score objects (leaderboards) and the quit dialog.
public static class ScoreScene
{
    public static void Build()
    {
    }
}

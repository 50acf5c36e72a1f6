// The puzzle board with its tiles, and the card game's buttons.
public static class PuzzleScene
{
    public static void Build()
    {
    }
    public static void BuildCard()
    {
    }
}

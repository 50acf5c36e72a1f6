// The town (scene 44): ButtonManager, its windows and the NPCs.
public static class TownScene
{
    public static void Build()
    {
    }
}

// The battle lobby (scene 39) and BattleField: PhotonInit, the robots, BattleManager.
public static class BattleScene
{
    public static void Build()
    {
    }
}

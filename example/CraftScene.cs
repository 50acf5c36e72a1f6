// The town's sale, crafting, upgrade and prize-wheel windows.
public static class CraftScene
{
    public static void Build()
    {
    }
}

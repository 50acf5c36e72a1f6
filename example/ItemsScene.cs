// The town's inventory and equipment slots, and field drops (words drop:KIND, swap:FROM:TO).
public static class ItemsScene
{
    public static void Build()
    {
    }
}

// The robot shop (scene 42): CharacterSelectManager and IAPManager.
public static class ShopScene
{
    public static void Build()
    {
    }
}

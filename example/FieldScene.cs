// A field (the scenes EnterButtonEvent loads): the player's robot, the generators, monsters, traps and drops.
public static class FieldScene
{
    public static void Build()
    {
    }
}

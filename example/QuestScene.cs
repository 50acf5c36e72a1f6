// The accepted quest's objects in a field, and the tutorial field.
public static class QuestScene
{
    public static void Build()
    {
    }
    public static void BuildTutorial()
    {
    }
}

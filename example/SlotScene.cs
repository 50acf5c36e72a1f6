// The "SlotMachine" scene with UserData, and the slot lobby with Lobby.
public static class SlotScene
{
    public static void Build()
    {
    }
    public static void BuildLobby()
    {
    }
}

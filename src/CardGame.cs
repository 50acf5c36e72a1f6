using UnityEngine;

/// <summary>
/// The card game's buttons' parent.
/// </summary>
public class CardGame : MonoBehaviour
{
    // A button's message goes by name to the card game's scripts on this object.
    public void OnButton(string message)
    {
        SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
    }
}

public class CardStock
{
}

public class CardAtlas
{
}

using UnityEngine;

/// <summary>
/// The card game's buttons' parent.
/// </summary>
public class CardGame : MonoBehaviour
{
    public void OnButton(string message)
    {
    }
}

public class CardStock
{
}

public class CardAtlas
{
}

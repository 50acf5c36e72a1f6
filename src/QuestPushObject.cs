using UnityEngine;

/// <summary>
/// Added to the player for the carry quest.
/// </summary>
public class QuestPushObject : MonoBehaviour
{
}

using UnityEngine;

/// <summary>
/// The puzzle board (object "PuzzleManager").
/// </summary>
public class PuzzleManager : MonoBehaviour
{
    public void AddLink(GameObject animal)
    {
    }

    public void ResetLink()
    {
    }

    public void DeleteAnimal(GameObject animal)
    {
    }

    public void RebornAnimal(GameObject animal)
    {
    }
}

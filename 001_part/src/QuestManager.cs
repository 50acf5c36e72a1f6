using UnityEngine;

/// <summary>
/// Shows the town NPCs' quest marks.
/// </summary>
public class QuestManager : MonoBehaviour
{
    public void QuestCheck()
    {
    }

    public void QuestUI()
    {
    }

    public void QuestMarksAllHide()
    {
    }
}

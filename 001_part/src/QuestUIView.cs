using UnityEngine;

/// <summary>
/// The quest status UI.
/// </summary>
public class QuestUIView : MonoBehaviour {

    public void QuestStatusView()
    {
    }
}

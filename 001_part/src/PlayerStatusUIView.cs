using UnityEngine;

/// <summary>
/// The battle status UI on the "Canvas"-tagged object.
/// </summary>
public class PlayerStatusUIView : MonoBehaviour {

    public GameObject levelUpFx;

    public void StatusUiView()
    {
    }

    public void GetItemWindowOpen(string itemName, int count)
    {
    }

    public void StateWindowOpen()
    {
    }

    public void QuestFailureOpen()
    {
    }
}

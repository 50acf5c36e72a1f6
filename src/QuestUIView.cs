using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The quest status UI: the accepted quest's title, target and progress.
/// </summary>
public class QuestUIView : MonoBehaviour {

    public GuideWindowProcess gProcess;
    public Text titleText;
    public Text targetText;
    public Text countText;

    public void QuestStatusView()
    {
        titleText.text = gProcess.MultiLanguageTitle();
        targetText.text = gProcess.MultiLanguageTargetItem();
        countText.text = PlayerData.Instance.questCount + " / " + DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questCount;
    }
}

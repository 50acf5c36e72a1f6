// Stand-in for UnityEngine.UI.Text: a UI label that holds its text and colour and draws nothing.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.white;
    }
}

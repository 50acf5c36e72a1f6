// Stand-in for UnityEngine.UI.Text: a UI label that holds its text, colour and best-fit font sizes and draws nothing.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.white;
        public int resizeTextMinSize = 10;
        public int resizeTextMaxSize = 40;
    }
}

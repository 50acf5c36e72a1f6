// Stand-in for the other UnityEngine.UI widgets the game uses (Image, InputField, Button,
// GridLayoutGroup), CanvasGroup and UnityEvent: each holds its values and draws nothing.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        float fill = 1f;
        /// <summary>Kept within 0 and 1.</summary>
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    /// <summary>The sprites a Button swaps in while it is highlighted or pressed.</summary>
    public struct SpriteState
    {
        public Sprite highlightedSprite;
        public Sprite pressedSprite;
    }

    public class Button : Behaviour
    {
        public SpriteState spriteState;
        public UnityEvent onClick = new UnityEvent();
    }

    public class GridLayoutGroup : Behaviour
    {
        public int constraintCount = 2;
    }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>A list of listeners; a click on its Button (delivered by the host) invokes them in order.</summary>
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

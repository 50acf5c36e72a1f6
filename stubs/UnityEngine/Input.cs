// Stand-in for Unity's input and immediate-mode GUI (Input, KeyCode, GUI, Event): no device here,
// so nothing is pressed unless the host says so (Input.Hold, Input.mousePosition), and a GUI.Button
// is clicked when the host's click (Host.Click) falls in its rect during an OnGUI pass.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Escape, Mouse0 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        /// <summary>The pointer in screen pixels, from the bottom left; the host moves it.</summary>
        public static Vector3 mousePosition;
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }

        /// <summary>For the host: holds a key (or mouse button) down, or lets it go.</summary>
        public static void Hold(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }
    }

    internal enum EventType { MouseUp, Repaint, Used }

    /// <summary>The GUI event an OnGUI pass handles: a click, or else a repaint.</summary>
    public class Event
    {
        public static Event current { get; internal set; }
        internal EventType type;
        internal Vector2 screenPosition; // from the top left of the screen

        /// <summary>The pointer, in the coordinates of the innermost GUI group.</summary>
        public Vector2 mousePosition
        {
            get { Rect g = GUI.Group; return new Vector2(screenPosition.x - g.x, screenPosition.y - g.y); }
        }
    }

    /// <summary>Draws nothing but notes what it would draw; buttons answer the host's click.</summary>
    public static class GUI
    {
        static readonly Stack<Rect> groups = new Stack<Rect>(); // on screen
        public static GUISkin skin;
        public static Color color = Color.white;

        internal static Rect Group { get { return groups.Count > 0 ? groups.Peek() : new Rect(0, 0, Screen.width, Screen.height); } }

        /// <summary>True in the pass where a click, not yet taken by another button, falls inside it.</summary>
        public static bool Button(Rect position, string text) { Draw(position, text); return Clicked(position); }
        public static bool Button(Rect position, Texture image) { Draw(position, image.name); return Clicked(position); }
        public static void Label(Rect position, string text) { Draw(position, text); }
        public static void Label(Rect position, Texture image) { Draw(position, image.name); }

        /// <summary>What the frame's OnGUI passes drew inside their groups (each button's and label's text or image name), for the host.</summary>
        internal static readonly List<string> drawn = new List<string>();
        static void Draw(Rect position, string what)
        {
            Rect g = Group;
            if (position.x < g.width && position.x + position.width > 0 && position.y < g.height && position.y + position.height > 0) drawn.Add(what);
        }

        /// <summary>Later rects are relative to the group, and clipped to it.</summary>
        public static void BeginGroup(Rect position, string text, string style)
        {
            Rect g = Group;
            groups.Push(new Rect(g.x + position.x, g.y + position.y, position.width, position.height));
        }
        public static void EndGroup() { groups.Pop(); }

        static bool Clicked(Rect position)
        {
            Event e = Event.current;
            if (e == null || e.type != EventType.MouseUp) return false;
            if (!groups.All(g => g.Contains(e.screenPosition)) || !position.Contains(e.mousePosition)) return false;
            e.type = EventType.Used;
            return true;
        }

        internal static void EndPass() { groups.Clear(); }
    }
}

// Stand-in for the Unity player loop: the entry the host (the example or a test) calls,
// Host.Frame, ends the Destroy calls made since the last frame, advances the clock and runs a frame
// of messages (Start, FixedUpdate, Update, navigation agents, coroutines, Invoke, LateUpdate, OnGUI),
// then ends the frame's Destroy calls and a requested quit (every live script gets OnApplicationQuit,
// then PlayerPrefs are written, then every object goes), and loads a requested scene. Host.Click is
// the host's click for the next OnGUI pass, Host.Drawn what the last pass drew.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> pendingDestroy = new List<(Object, float)>();
        internal static bool quitting;
        static Vector2? click;

        internal class Invocation
        {
            public string method;
            public float due, repeat;
        }

        /// <summary>The objects the scenes hold now, for the host to show.</summary>
        public static IEnumerable<GameObject> Objects { get { return LiveObjects(); } }

        internal static IEnumerable<GameObject> LiveObjects() { return gameObjects.Where(g => !g.destroyed).ToArray(); }
        internal static IEnumerable<Component> LiveComponents() { return LiveObjects().SelectMany(g => g.components).Where(c => !c.destroyed).ToArray(); }
        internal static IEnumerable<MonoBehaviour> Running() { return LiveComponents().OfType<MonoBehaviour>().Where(b => b.running && !b.destroyed).ToArray(); }

        /// <summary>Runs one frame of <paramref name="deltaTime"/> seconds.</summary>
        public static void Frame(float deltaTime = 0.02f)
        {
            // A Destroy since the last frame (the host's clip events and clicks, which the engine
            // runs within a frame's passes) ends with that frame, before this one's Update.
            DestroyDue();
            Time.Advance(deltaTime);
            UnityEngine.SceneManagement.SceneManager.LoadPending();
            foreach (MonoBehaviour b in Running())
                if (!b.started && b.running) { b.started = true; b.Call("Start"); }
            foreach (MonoBehaviour b in Running()) if (b.running && b.started) b.Call("FixedUpdate");
            foreach (MonoBehaviour b in Running()) if (b.running && b.started) b.Call("Update");
            foreach (NavMeshAgent a in LiveComponents().OfType<NavMeshAgent>()) a.Step(Time.deltaTime);
            foreach (MonoBehaviour b in Running())
            {
                foreach (Coroutine c in b.coroutines.ToArray()) if (b.running) c.Step();
                foreach (Invocation i in b.invocations.ToArray())
                {
                    if (i.due > Time.time || !b.invocations.Contains(i)) continue;
                    if (i.repeat > 0) i.due += i.repeat; else b.invocations.Remove(i);
                    b.Call(i.method);
                }
            }
            foreach (MonoBehaviour b in Running()) if (b.running && b.started) b.Call("LateUpdate");
            Vector3 m = Input.mousePosition;
            Event.current = click.HasValue ? new Event { type = EventType.MouseUp, screenPosition = click.Value }
                : new Event { type = EventType.Repaint, screenPosition = new Vector2(m.x, Screen.height - m.y) };
            click = null;
            GUI.drawn.Clear();
            foreach (MonoBehaviour b in Running()) if (b.running && b.started) { b.Call("OnGUI"); GUI.EndPass(); }
            Event.current = null;
            DestroyDue();
            if (quitting)
            {
                quitting = false;
                foreach (MonoBehaviour b in Running()) b.Call("OnApplicationQuit");
                PlayerPrefs.Save();
                foreach (GameObject go in LiveObjects().Where(g => g.transform.parent == null)) DestroyNow(go);
            }
        }

        /// <summary>What the last frame's OnGUI passes drew: each button's and label's text or image name.</summary>
        public static IEnumerable<string> Drawn { get { return GUI.drawn.ToArray(); } }

        /// <summary>Clicks the screen at <paramref name="position"/> (pixels from the top left) in the next OnGUI pass.</summary>
        public static void Click(Vector2 position) { click = position; }

        static void DestroyDue()
        {
            foreach (var d in pendingDestroy.ToArray())
                if (d.at <= Time.time) { pendingDestroy.Remove(d); DestroyNow(d.obj); }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                go.transform.SetParent(null);
                go.destroyed = true;
                gameObjects.Remove(go);
                return;
            }
            if (obj is MonoBehaviour b)
            {
                if (b.running) b.Disable();
                if (b.awoken) b.Call("OnDestroy");
                b.invocations.Clear();
            }
            obj.destroyed = true;
            if (obj is Component comp && !(obj is Transform)) comp.gameObject.components.Remove(comp);
        }
    }
}

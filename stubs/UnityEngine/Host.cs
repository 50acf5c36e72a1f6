// Stand-in for the Unity player loop: the one entry the host (the example or a test) calls,
// Host.Frame, advances the clock and runs a frame of messages (Start, Update, coroutines,
// Invoke, LateUpdate), then ends the frame's Destroy calls and loads a requested scene.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> pendingDestroy = new List<(Object, float)>();

        internal class Invocation
        {
            public string method;
            public float due, repeat;
        }

        internal static IEnumerable<GameObject> LiveObjects() { return gameObjects.Where(g => !g.destroyed).ToArray(); }
        internal static IEnumerable<Component> LiveComponents() { return LiveObjects().SelectMany(g => g.components).Where(c => !c.destroyed).ToArray(); }
        static IEnumerable<MonoBehaviour> Running() { return LiveComponents().OfType<MonoBehaviour>().Where(b => b.running && !b.destroyed).ToArray(); }

        /// <summary>Runs one frame of <paramref name="deltaTime"/> seconds.</summary>
        public static void Frame(float deltaTime = 0.02f)
        {
            Time.Advance(deltaTime);
            UnityEngine.SceneManagement.SceneManager.LoadPending();
            foreach (MonoBehaviour b in Running())
                if (!b.started && b.running) { b.started = true; b.Call("Start"); }
            foreach (MonoBehaviour b in Running()) if (b.running && b.started) b.Call("Update");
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

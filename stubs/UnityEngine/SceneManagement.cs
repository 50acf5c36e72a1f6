// Stand-in for UnityEngine.SceneManagement: loading a scene (by the next frame) makes it the
// active one and destroys every object not kept by DontDestroyOnLoad. Scene files are engine
// assets and not part of this code, so a loaded scene brings in no objects of its own.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;
        static Scene? pending;

        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(int sceneBuildIndex) { pending = new Scene { buildIndex = sceneBuildIndex, name = "" }; }
        public static void LoadScene(string sceneName) { pending = new Scene { buildIndex = -1, name = sceneName }; }

        internal static void LoadPending()
        {
            if (pending == null) return;
            active = pending.Value;
            pending = null;
            foreach (GameObject go in Host.LiveObjects().Where(g => g.transform.parent == null && !g.dontDestroyOnLoad))
                Host.DestroyNow(go);
        }
    }
}

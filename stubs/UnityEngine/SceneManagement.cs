// Stand-in for UnityEngine.SceneManagement: loading a scene (by the next frame) makes it the
// active one and destroys every object not kept by DontDestroyOnLoad. Scene files are engine
// assets and not part of this code, so a loaded scene brings in no objects of its own. The
// project's scene list (build order) is Resources/Scenes.txt in the build output, one name a line.
using System;
using System.IO;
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
        static AsyncOperation loading;

        static string[] List
        {
            get
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Scenes.txt");
                return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l != "").ToArray() : new string[0];
            }
        }

        public static int sceneCountInBuildSettings { get { return List.Length; } }
        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(int sceneBuildIndex)
        {
            string[] list = List;
            pending = new Scene { buildIndex = sceneBuildIndex, name = sceneBuildIndex >= 0 && sceneBuildIndex < list.Length ? list[sceneBuildIndex] : "" };
        }
        public static void LoadScene(string sceneName) { pending = new Scene { buildIndex = Array.IndexOf(List, sceneName), name = sceneName }; }
        /// <summary>Loads as LoadScene does; the operation is done once the scene is the active one.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return loading = new AsyncOperation();
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            active = pending.Value;
            pending = null;
            foreach (GameObject go in Host.LiveObjects().Where(g => g.transform.parent == null && !g.dontDestroyOnLoad))
                Host.DestroyNow(go);
            if (loading != null) { loading.done = true; loading = null; }
        }
    }
}

namespace UnityEngine
{
    /// <summary>A scene load in progress; a coroutine that yields it waits until the scene is loaded.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        internal override bool KeepWaiting { get { return !done; } }
    }
}

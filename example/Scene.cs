// The host's part, shared by every scene of the start (and by the tests): builds objects with the
// game's components on them as a scene file would, fills a component's unset inspector references
// with blank objects named after the field, runs frames, takes the player's words and prints what
// the screen shows (the labels that changed and the windows opened or closed).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>Words a scene adds beside the generic ones: "prefix" → handler of the rest of the word.</summary>
    public static readonly Dictionary<string, Action<string>> Words = new Dictionary<string, Action<string>>();

    /// <summary>Which clips send each animation event ("clip clip ..."); each scene adds its own.</summary>
    public static readonly Dictionary<string, string> EventClips = new Dictionary<string, string>();
    // When each object's clips that send events were last seen playing, and when the last two words
    // began: an event reaches the clips that played since the word before it began. Each clip's play
    // (counted when it starts or its time goes back) sends each of its events once.
    static readonly Dictionary<(Animation, string), float> seen = new Dictionary<(Animation, string), float>();
    static readonly Dictionary<(Animation, string), (int play, bool playing, float time)> plays = new Dictionary<(Animation, string), (int, bool, float)>();
    static readonly HashSet<(Animation, string, int, string)> delivered = new HashSet<(Animation, string, int, string)>();
    static float wordBegan, lastWordBegan;

    /// <summary>
    /// Each button of the built scene: the click ("Handler", or "Handler:ARG" with the argument the
    /// button gives) and where it sits, the objects the game shows and hides for it or the windows that
    /// hold it (it is pressed where one of them is shown); each scene adds its own. A click goes only
    /// to these.
    /// </summary>
    public static readonly Dictionary<string, GameObject[]> Buttons = new Dictionary<string, GameObject[]>();

    static Dictionary<Text, string> shownTexts = new Dictionary<Text, string>();
    static Dictionary<Image, float> shownFills = new Dictionary<Image, float>();
    static Dictionary<GameObject, bool> shownActive = new Dictionary<GameObject, bool>();
    static int shownScene = -1;

    /// <summary>What the first scene holds: the DataManager with the game data and the PlayerData; progress loaded.</summary>
    public static PlayerData Boot()
    {
        if (DataManager.Instance == null)
        {
            var root = new GameObject("DataManager");
            root.AddComponent<DataManager>();
            root.AddComponent<PlayerData>();
            Host.Frame();
        }
        DataManager.Load();
        return PlayerData.Instance;
    }

    /// <summary>
    /// A new object with the component T, under parent when given: <paramref name="set"/> sets its
    /// own references, the blank ones are filled, then it wakes, as a scene object wakes filled.
    /// </summary>
    public static T Add<T>(string name, GameObject parent = null, string tag = null, int arrays = 12, Action<T> set = null) where T : Component
    {
        GameObject go = Object(name, parent, tag);
        go.SetActive(false);
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        Fill(c, arrays);
        go.SetActive(true);
        return c;
    }

    /// <summary>
    /// A prefab: built inactive by <paramref name="build"/> (so none of its scripts runs), then
    /// handed to Resources under <paramref name="path"/>; its copies start active.
    /// </summary>
    public static GameObject Prefab(string path, Action<GameObject> build = null)
    {
        var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        go.SetActive(false);
        build?.Invoke(go);
        Resources.Register(path, go);
        return go;
    }

    /// <summary>A blank object, under parent when given.</summary>
    public static GameObject Object(string name, GameObject parent = null, string tag = null)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>The object placed at (x, 0, z).</summary>
    public static GameObject At(GameObject go, float x, float z)
    {
        go.transform.position = new Vector3(x, 0, z);
        return go;
    }

    /// <summary>EnemyCanvas/HealthBG/Health under the owner: the health bar the damage scripts fill.</summary>
    public static Image HealthBar(GameObject owner)
    {
        return Object("Health", Object("HealthBG", Object("EnemyCanvas", owner))).AddComponent<Image>();
    }

    /// <summary>The damage number prefab (a cbtPrefab): a Text its Animator floats.</summary>
    public static GameObject Cbt(string path)
    {
        return Prefab(path, c =>
        {
            c.AddComponent<RectTransform>();
            c.AddComponent<Text>();
            c.AddComponent<Animator>();
        });
    }

    /// <summary>
    /// Fills the component's unset public (and [SerializeField]) references of a blank kind: a
    /// GameObject, Transform or UI widget named after the field, an array of them as long as
    /// <paramref name="arrays"/>. Fields of the game's own component types are left to the builder.
    /// </summary>
    public static void Fill(Component c, int arrays = 12)
    {
        for (Type t = c.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                if (f.GetValue(c) != null && !(f.GetValue(c) is Array a0 && a0.Length == 0)) continue;
                Type ft = f.FieldType, et = ft.IsArray ? ft.GetElementType() : ft;
                if (!Blank(et)) continue;
                if (!ft.IsArray) { f.SetValue(c, Make(et, f.Name, c.gameObject)); continue; }
                Array a = Array.CreateInstance(et, arrays);
                for (int i = 0; i < arrays; i++) a.SetValue(Make(et, f.Name + i, c.gameObject), i);
                f.SetValue(c, a);
            }
    }

    static bool Blank(Type t)
    {
        return t == typeof(GameObject) || t == typeof(Transform) || t.Assembly == typeof(GameObject).Assembly
            && typeof(Component).IsAssignableFrom(t) && t.Namespace == "UnityEngine.UI"
            || t == typeof(Sprite) || t == typeof(AudioClip) || t == typeof(Texture);
    }

    static object Make(Type t, string name, GameObject owner)
    {
        if (t == typeof(Sprite) || t == typeof(AudioClip) || t == typeof(Texture))
        {
            var asset = (UnityEngine.Object)Activator.CreateInstance(t);
            asset.name = name;
            return asset;
        }
        GameObject go = Object(name, owner);
        if (t == typeof(GameObject)) return go;
        if (t == typeof(Transform)) return go.transform;
        return go.AddComponent(t);
    }

    /// <summary>Runs frames of 0.05 s for the given game time, counted in whole frames.</summary>
    public static void Run(float seconds = 1.5f)
    {
        for (int frame = 0, frames = (int)Math.Round(seconds / 0.05f); frame < frames; frame++)
        {
            Host.Frame(0.05f);
            foreach (Animation a in Live<Animation>()) Playing(a);
        }
    }

    /// <summary>
    /// Sends the animation event to every object (or only that one) whose clip that sends it plays,
    /// or played since the word before began, as the clip would: once a play of the clip.
    /// </summary>
    public static void Event(string name, GameObject only = null)
    {
        string[] clips = EventClips[name].Split(' ');
        foreach (MonoBehaviour b in Live<MonoBehaviour>().ToArray())
        {
            Animation ani = b.GetComponentInChildren<Animation>();
            if (b && (only == null || b.gameObject == only) && ani != null
                && b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null
                && clips.Any(c => Played(ani, c) && delivered.Add((ani, c, Look(ani, c), name))))
                b.SendMessage(name);
        }
    }

    static bool Played(Animation ani, string clip)
    {
        return ani.IsPlaying(clip) || seen.TryGetValue((ani, clip), out float at) && at > lastWordBegan;
    }

    // The clip's play: a new one when it plays and did not at the last look, or its time went back.
    static int Look(Animation ani, string clip)
    {
        bool now = ani.IsPlaying(clip);
        float time = now ? ani[clip].time : 0;
        plays.TryGetValue((ani, clip), out var last);
        int play = last.play + (now && (!last.playing || time < last.time) ? 1 : 0);
        plays[(ani, clip)] = (play, now, time);
        return play;
    }

    /// <summary>The clips sending events that the object plays now, kept for Event.</summary>
    public static string Playing(Animation ani)
    {
        string[] clips = EventClips.Values.SelectMany(c => c.Split(' ')).Distinct().ToArray();
        foreach (string clip in clips) Look(ani, clip);
        string[] now = clips.Where(ani.IsPlaying).ToArray();
        foreach (string clip in now) seen[(ani, clip)] = Time.time;
        return string.Join(" ", now);
    }

    /// <summary>
    /// The player's act: "wait:S" lets S seconds pass, a scene's own word, an animation event of the
    /// clip table (EventClips), or a click on a button of the scene ("Handler" or "Handler:ARG").
    /// </summary>
    public static void Act(string word)
    {
        string[] parts = word.Split(new[] { ':' }, 2);
        string arg = parts.Length > 1 ? parts[1] : null;
        lastWordBegan = wordBegan;
        wordBegan = Time.time;
        if (Words.TryGetValue(parts[0], out Action<string> own)) own(arg);
        else if (parts[0] == "wait") Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
        else if (EventClips.ContainsKey(parts[0])) Event(parts[0]);
        else Click(parts[0], arg);
        Run();
    }

    /// <summary>The collider with which the player ("Player"-tagged) walks into triggers; one is added when it has none.</summary>
    public static Collider PlayerCollider()
    {
        GameObject player = GameObject.FindWithTag("Player");
        return player.GetComponent<Collider>() ?? player.AddComponent<Collider>();
    }

    /// <summary>
    /// Notes where the component's buttons sit, from "CLICK:field[,field...] ..." (CLICK is "Handler"
    /// or "Handler:ARG"; a field the game shows and hides, "field.N" for an array's N-th).
    /// </summary>
    public static void Sit(Component c, string table)
    {
        foreach (string e in table.Split(' '))
        {
            int at = e.LastIndexOf(':');
            Buttons[e.Substring(0, at)] = e.Substring(at + 1).Split(',').Select(field =>
            {
                string[] f = field.Split('.');
                object value = c.GetType().GetField(f[0]).GetValue(c);
                return (GameObject)(f.Length > 1 ? ((Array)value).GetValue(int.Parse(f[1])) : value);
            }).ToArray();
        }
    }

    /// <summary>Notes that the click's button sits on these objects (pressed where one of them is shown).</summary>
    public static void Sit(string click, params GameObject[] at)
    {
        Buttons[click] = at;
    }

    /// <summary>Whether the click's button is hidden (none of its objects, or a window above it, is shown, or it is gone); says so when it is.</summary>
    public static bool Hidden(string click)
    {
        GameObject[] at = Buttons[click];
        if (at.Any(b => b && b.activeInHierarchy)) return false;
        Console.WriteLine($"  {click}: its button is hidden ({at[0].name}), nothing happens");
        return true;
    }

    /// <summary>
    /// Calls the public handler on the live component that has it, as a click on its button would:
    /// only for a button of the scene (with the argument it gives), while the button is shown.
    /// </summary>
    public static void Click(string handler, string arg = null)
    {
        string click = arg == null ? handler : handler + ":" + arg;
        if (!Buttons.ContainsKey(click))
        {
            Console.WriteLine($"  {click}: neither a word nor a button of this scene, nothing happens");
            return;
        }
        if (Hidden(click)) return;
        foreach (MonoBehaviour b in Live<MonoBehaviour>())
        {
            MethodInfo m = b.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public);
            if (m == null || m.GetParameters().Length != (arg == null ? 0 : 1)) continue;
            object[] args = arg == null ? null
                : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
            m.Invoke(b, args);
            return;
        }
        throw new ArgumentException("no component has " + handler);
    }

    /// <summary>Sends a message to every script on the object, as the engine does; no receiver is fine.</summary>
    public static void Send(GameObject target, string message, object value = null)
    {
        target.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The live components of type T in the scene.</summary>
    public static IEnumerable<T> Live<T>() where T : Component
    {
        return Host.Objects.SelectMany(g => g.GetComponentsInChildren<T>().Where(c => c.gameObject == g));
    }

    /// <summary>Prints the labels that changed and the objects opened or closed since the last call.</summary>
    public static void Show()
    {
        int scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
        if (shownScene != -1 && scene != shownScene) Console.WriteLine($"  scene: {scene}");
        shownScene = scene;
        foreach (Text t in Live<Text>())
        {
            if (!t.gameObject.activeInHierarchy) continue;
            if (shownTexts.TryGetValue(t, out string old) && old == t.text) continue;
            shownTexts[t] = t.text;
            if (!string.IsNullOrEmpty(t.text)) Console.WriteLine($"  {t.name}: {t.text}");
        }
        foreach (Image i in Live<Image>())
        {
            if (!i.gameObject.activeInHierarchy || (shownFills.TryGetValue(i, out float was) ? was : 1f) == i.fillAmount) continue;
            shownFills[i] = i.fillAmount;
            Console.WriteLine($"  {i.name}: fill {i.fillAmount.ToString(System.Globalization.CultureInfo.InvariantCulture)}");
        }
        foreach (GameObject go in Host.Objects)
        {
            bool active = go.activeSelf;
            if (shownActive.TryGetValue(go, out bool was) && was == active) continue;
            if (shownActive.ContainsKey(go) || !active) Console.WriteLine($"  {(active ? "open" : "closed")}: {go.name}");
            shownActive[go] = active;
        }
    }

    /// <summary>Takes each word as the player's act and prints what shows after it.</summary>
    public static void Play(IEnumerable<string> words)
    {
        Run(2f);
        Console.WriteLine("start");
        Show();
        foreach (string word in words)
        {
            Console.WriteLine("> " + word);
            // As the engine's console does, an error in a script is shown and the game goes on.
            try { Act(word); }
            catch (Exception e) { Console.WriteLine("  error: " + ((e as TargetInvocationException)?.InnerException ?? e).Message); }
            Show();
        }
    }
}

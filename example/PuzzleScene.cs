// The puzzle board with its tiles, and the card game's buttons. "touch:N" (or "touch:0,1,2", a drag
// across tiles) presses the pointer over the tiles and lets go; "card BUTTON" clicks a card-game
// button. Each prints the tiles, the link and what the card game received.
using System;
using System.Linq;
using UnityEngine;

public static class PuzzleScene
{
    /// <summary>A row of five tiles under the main camera, with the PuzzleManager.</summary>
    public static void Build()
    {
        Scene.Object("Main Camera", tag: "MainCamera").AddComponent<Camera>().transform.position = new Vector3(3, 0, -10);
        PuzzleManager manager = Scene.Object("PuzzleManager").AddComponent<PuzzleManager>();
        GameObject effect = Scene.Prefab("Effect", go => go.AddComponent<AudioSource>());
        manager.animalPrefab = Scene.Prefab("Animal", go => Tile(go, effect));
        manager.animals = Enumerable.Range(0, 5).Select(i =>
        {
            Animal a = Tile(Scene.Object("Animal" + i), effect);
            (a.Index, a.ClipName) = (i, "char0" + (i % 3 + 1));
            a.transform.position = new Vector3(i * 1.5f, 0, 0);
            return a.gameObject;
        }).ToArray();
        Scene.Words["touch"] = arg =>
        {
            Input.Hold(KeyCode.Mouse0, true);
            foreach (string n in arg.Split(','))
            {
                Vector3 p = manager.animals[int.Parse(n)].transform.position - Camera.main.transform.position;
                float half = (p.z - 1) * (float)Math.Tan(30 * Mathf.Deg2Rad); // the pointer's depth: 1 in front of the tiles
                Input.mousePosition = new Vector3((p.x / (half * Screen.width / Screen.height) + 1) * Screen.width / 2, (p.y / half + 1) * Screen.height / 2, p.z - 1);
                Host.Frame();
            }
            Host.Frame();
            Console.WriteLine("  link: " + string.Join(" ", Linked()));
            Input.Hold(KeyCode.Mouse0, false);
            int effects = Scene.Live<AudioSource>().Count(e => e.name == "Effect(Clone)");
            Scene.Run();
            Console.WriteLine("  effects: " + string.Join(" ", Scene.Live<AudioSource>().Where(e => e.name == "Effect(Clone)").Skip(effects).Select(e => e.clip.name)));
            Tiles(manager);
        };
        Host.Frame();
        Tiles(manager);
    }

    /// <summary>The card game with its buttons; each button's message is a word.</summary>
    public static void BuildCard()
    {
        GameObject game = Scene.Add<CardGame>("CardGame").gameObject;
        game.AddComponent<CardTable>();
        foreach (string message in new[] { "Deal", "Hit", "Stand" })
        {
            GameButton button = Scene.Add<GameButton>(message, game);
            button.Message = message;
            button.gameObject.AddComponent<BoxCollider>();
            Scene.Words[message] = arg => Scene.Send(button.gameObject, "OnMouseDown");
        }
    }

    static Animal Tile(GameObject go, GameObject effect)
    {
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Rigidbody>();
        go.AddComponent<BoxCollider>();
        Scene.Object("Touched", go).SetActive(false);
        Animal a = go.AddComponent<Animal>();
        a.Effect = effect;
        Scene.Fill(a, 6);
        return a;
    }

    static string[] Linked()
    {
        return Scene.Live<Animal>().Where(a => a.transform.FindChild("Touched").gameObject.activeSelf).Select(a => a.name).ToArray();
    }

    static void Tiles(PuzzleManager manager)
    {
        Console.WriteLine("  tiles: " + string.Join("  ", manager.animals.Select(t => t == null ? "-" : $"{t.name} {t.GetComponent<Animal>().ClipName} ({t.GetComponent<SpriteRenderer>().sprite?.name})")));
    }

    /// <summary>Stands in for the card table's scripts (not in this code): prints the messages it gets.</summary>
    class CardTable : MonoBehaviour
    {
        void Deal() { Console.WriteLine("  card game received: Deal"); }
        void Hit() { Console.WriteLine("  card game received: Hit"); }
        void Stand() { Console.WriteLine("  card game received: Stand"); }
    }
}

/*
 * Drives puzzle tiles and the card-game button through scene helpers. Tile gives an Animal object
 * the components it needs. The tile test places two tiles, holds the mouse over the first one,
 * lets go and runs time to see the tile fade, its sound play and a new tile take its place. The
 * button test sends OnMouseDown to two GameButton children and expects only the message the parent
 * handles to arrive. Dispose releases the mouse button and resets the pointer so held input does
 * not carry into the next test.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Puzzle tiles (Animal) with the PuzzleManager, and the card game's buttons.</summary>
public class PuzzleTests : IDisposable
{
    public PuzzleTests() { World.Boot(); }

    public void Dispose()
    {
        Input.Hold(KeyCode.Mouse0, false);
        Input.mousePosition = Vector3.zero;
    }

    // A tile as the board holds it: sprite, body, collider, its Touched mark, six sprites and sounds.
    static Animal Tile(GameObject go, GameObject effect, string kind, Vector3 at)
    {
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Rigidbody>();
        go.AddComponent<BoxCollider>();
        // The Touched child starts inactive and is shown only while the tile is held.
        Scene.Object("Touched", go).SetActive(false);
        Animal a = go.AddComponent<Animal>();
        (a.Effect, a.ClipName) = (effect, kind);
        go.transform.position = at;
        Scene.Fill(a, 6);
        return a;
    }

    [Fact]
    public void ATileTouchedAndLetGoIsClearedWithItsEffectAndSoundAndANewOneTakesItsPlace()
    {
        // The camera sits at z = -10 facing the tiles at the origin, so a ray from the centre of
        // the screen hits the first tile.
        Scene.Object("Main Camera", tag: "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        PuzzleManager manager = Scene.Object("PuzzleManager").AddComponent<PuzzleManager>();
        GameObject effect = Scene.Prefab("Effect", go => go.AddComponent<AudioSource>());
        manager.animalPrefab = Scene.Prefab("Animal", go => Tile(go, effect, "char01", Vector3.zero));
        Animal touched = Tile(new GameObject("Animal0"), effect, "char03", Vector3.zero);
        Animal other = Tile(new GameObject("Animal1"), effect, "char03", new Vector3(1.5f, 0, 0));
        // The second tile is 1.5 units to the right and has index 1, so the centre ray misses it
        // and it must survive the clear.
        other.Index = 1;
        manager.animals = new[] { touched.gameObject, other.gameObject };
        Host.Frame();
        Assert.Equal("sprites2", touched.GetComponent<SpriteRenderer>().sprite.name);

        Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 9); // over the first tile
        Input.Hold(KeyCode.Mouse0, true);
        Host.Frame();
        Assert.True(touched.transform.FindChild("Touched").gameObject.activeSelf);
        Assert.False(other.transform.FindChild("Touched").gameObject.activeSelf);

        Input.Hold(KeyCode.Mouse0, false);
        // After 0.3 s the released tile has faded to alpha 0 and the spawned effect is playing a
        // clip.
        Scene.Run(0.3f);
        Assert.Equal(0f, touched.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal("aClips2", Host.Objects.Single(g => g.name == "Effect(Clone)").GetComponent<AudioSource>().clip.name);

        // After another 0.3 s the tile is destroyed, and a prefab clone takes index 0 at the same
        // position with one of the six clip names picked for it.
        Scene.Run(0.3f);
        Animal reborn = manager.animals[0].GetComponent<Animal>();
        Assert.False(touched);
        Assert.Equal(("Animal(Clone)", 0, Vector3.zero), (reborn.name, reborn.Index, reborn.transform.position));
        Assert.Contains(reborn.ClipName, new[] { "char01", "char02", "char03", "char04", "char05", "char06" });
        Assert.Same(other.gameObject, manager.animals[1]);
        Assert.Equal(1f, other.GetComponent<SpriteRenderer>().color.a);
    }

    // Stands in for the card table's script on the card game's object.
    class Table : MonoBehaviour
    {
        public string received;
        void Deal() { received = "Deal"; }
    }

    [Fact]
    public void ACardGameButtonHandsItsMessageToTheCardGameOnItsParent()
    {
        GameObject game = Scene.Add<CardGame>("CardGame").gameObject;
        Table table = game.AddComponent<Table>();
        Scene.Add<GameButton>("Deal", game).Message = "Deal";
        Scene.Add<GameButton>("Fold", game).Message = "Fold";

        // The Fold message has no receiver on Table, so only Deal is recorded.
        game.transform.FindChild("Deal").gameObject.SendMessage("OnMouseDown");
        game.transform.FindChild("Fold").gameObject.SendMessage("OnMouseDown");

        Assert.Equal("Deal", table.received);
    }
}

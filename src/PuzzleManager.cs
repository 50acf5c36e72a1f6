using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The puzzle board (object "PuzzleManager"): the tiles touched while the button is held form a
/// link; on release the linked tiles are cleared, and each removed tile is forgotten and a new one
/// of a random kind takes its place.
/// </summary>
public class PuzzleManager : MonoBehaviour
{
    // The tile a new one is copied from.
    public GameObject animalPrefab;
    // The tiles on the board, by their Index.
    public GameObject[] animals;

    List<GameObject> link = new List<GameObject>();

    // A touched tile joins the link once and shows its Touched mark.
    public void AddLink(GameObject animal)
    {
        if (link.Contains(animal))
            return;
        link.Add(animal);
        animal.SendMessage("TouchEffect", true);
    }

    // On release every linked tile is cleared and the link starts over.
    public void ResetLink()
    {
        foreach (GameObject animal in link)
            animal.GetComponent<Animal>().DestroyAnimal(0.2f, 0.5f);
        link.Clear();
    }

    public void DeleteAnimal(GameObject animal)
    {
        animals[animal.GetComponent<Animal>().Index] = null;
    }

    public void RebornAnimal(GameObject animal)
    {
        Animal reborn = ((GameObject)Instantiate(animalPrefab, animal.transform.position, animal.transform.rotation)).GetComponent<Animal>();
        reborn.Index = animal.GetComponent<Animal>().Index;
        reborn.ClipName = "char0" + Random.Range(1, 7);
        animals[reborn.Index] = reborn.gameObject;
    }
}

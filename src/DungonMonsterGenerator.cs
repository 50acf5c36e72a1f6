using UnityEngine;

/// <summary>
/// The dungeon's monster generator (object "DungoenMonsterGenerator"); equipment drops roll
/// their rows within its level band.
/// </summary>
public class DungonMonsterGenerator : MonoBehaviour
{
    public int monsterLowLevel;
    public int monsterHighLevel;
}

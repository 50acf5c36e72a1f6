/*
 * Spawns loot prefabs at a given Transform. ItemGenerator drops a single random item,
 * MonsterOilGenerator drops the first common item, and the two boss methods instantiate
 * bossItemPrap and drop one random item at each of its children.
 */
using UnityEngine;

public class MonsterItemGenerator : MonoBehaviour
{
    public GameObject[] fieldBossItems;
    public GameObject bossItemPrap;
    public GameObject[] monsterEquip;
    public GameObject[] monsterItems;
    public GameObject[] commonItems;

    int selectNum;
    public bool isDungeon = false;

    void Start()
    {

    }

    //몬스터 일반아이템 지정
    public void ItemGenerator(Transform pos)
    {
        // 0 or 1 (two chances in three) picks a monster item, and 2 picks a common item; each list
        // index is drawn separately.
        int randomNum = Random.Range(0, 3);
        int radomSelectMonster = Random.Range(0, monsterItems.Length);
        int radomSelectCommon = Random.Range(0, commonItems.Length);

        if (randomNum == 0 || randomNum == 1)
        {
            if (radomSelectMonster == 0)
            {
                Instantiate(monsterItems[0], pos.position, pos.rotation);
            }
            if (radomSelectMonster == 1)
            {
                Instantiate(monsterItems[1], pos.position, pos.rotation);
            }
            if (radomSelectMonster == 2)
            {
                Instantiate(monsterItems[2], pos.position, pos.rotation);
            }
            if (radomSelectMonster == 3)
            {
                Instantiate(monsterItems[3], pos.position, pos.rotation);
            }
            if (radomSelectMonster == 4)
            {
                Instantiate(monsterItems[4], pos.position, pos.rotation);
            }
        }

        if (randomNum == 2)
        {
            if (radomSelectCommon == 0)
            {
                Instantiate(commonItems[0], pos.position, pos.rotation);
            }
            if (radomSelectCommon == 1)
            {
                Instantiate(commonItems[1], pos.position, pos.rotation);
            }
            if (radomSelectCommon == 2)
            {
                Instantiate(commonItems[2], pos.position, pos.rotation);
            }
        }
    }

    //보스 일반아이템 지정, 장비 지정
    public void BossItemGenerator(Transform itemPos)
    {
        // The container's children act as drop points, so its child count sets how many items
        // drop.
        GameObject itemManager = Instantiate(bossItemPrap, itemPos.position, itemPos.rotation) as GameObject;
       
        Transform[] mItemPos = new Transform[itemManager.transform.childCount];
        for (int i = 0; i < itemManager.transform.childCount; i++)
        {
            mItemPos[i] = itemManager.transform.GetChild(i).transform;
        }

        for (int i = 0; i <mItemPos.Length; i ++)
        {
            // Each point has an even chance of a monster item or a common item.
            int itemCategory = Random.Range(0, 2);

            if (itemCategory == 0)
            {
                int radomSelectMonster = Random.Range(0, monsterItems.Length);
                Instantiate(monsterItems[radomSelectMonster], mItemPos[i].position, mItemPos[i].rotation);
            }

            if (itemCategory == 1)
            {
                int radomSelectCommon = Random.Range(0, commonItems.Length);
                Instantiate(commonItems[radomSelectCommon], mItemPos[i].position, mItemPos[i].rotation);
            }
        }

        //던전지역에서 에픽장비 나오도록 만듬
        if (isDungeon)
        {
            int equipNum = Random.Range(0, monsterEquip.Length);
            Instantiate(monsterEquip[equipNum], itemManager.transform.position, itemManager.transform.rotation);
        }
    }

    public void FieldBossItemGenerator(Transform itemPos)
    {
        GameObject itemManager = Instantiate(bossItemPrap, itemPos.position, itemPos.rotation) as GameObject;
        Transform[] mItemPos = new Transform[itemManager.transform.childCount];

        for (int i = 0; i < itemManager.transform.childCount; i++)
        {
            mItemPos[i] = itemManager.transform.GetChild(i).transform;
        }

        for (int i = 0; i < mItemPos.Length; i++)
        { 
            // Field bosses drop only from fieldBossItems, one uniformly chosen item per child
            // point.
            int itemNum = Random.Range(0, fieldBossItems.Length);
            Instantiate(fieldBossItems[itemNum], mItemPos[i].position, mItemPos[i].rotation);
        }
    }

    public void MonsterOilGenerator(Transform itemPos)
    {
        // Always drops the first common item.
        Instantiate(commonItems[0], itemPos.position, itemPos.rotation);
    }
}

/*
 * Forwards player damage to the QuestLongDefence component on the object tagged Defence.
 */
using UnityEngine;

public class QuestDefenceHit : MonoBehaviour
{
    QuestLongDefence qDefence;
    void Start()
    {
        qDefence = GameObject.FindGameObjectWithTag("Defence").GetComponent<QuestLongDefence>();
    }

	public void PlayerDamage(int damage)
    {
        qDefence.PlayerDamage(damage);
    }
}

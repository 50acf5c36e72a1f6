/*
 * Spawns the centipede boss's attacks: StoneBulletShoot plays a sound and fires a stone bullet
 * from stonePos, centiTailAttack drops a tail object at the player's current position, and both
 * hand the level of the parent QuestCentipede to what they spawn. CentiDieprcess passes the death
 * on to that same QuestCentipede.
 */
using UnityEngine;

public class CentiBulletShoot : MonoBehaviour {

    AudioSource _aSource;
    public AudioClip aClip;               // 보스 게구리 공격시 발생하는 사운드
    public GameObject stoneBulletPrefab;  // 보스 스톤 탄환 게임 오브젝트
    public GameObject cintiTailRoot;      // 센티 꼬리 공격 게임 오브젝트
    Transform _playerPos;                 
    public  Transform stonePos;
    QuestCentipede qCentipede;
	
	// Use this for initialization
	void Awake ()
	{
        _aSource = GetComponent<AudioSource>();                  
        // Cached once in Awake; FindGameObjectWithTag returns a single object, so every tail
        // attack targets that one Player.
        _playerPos = GameObject.FindGameObjectWithTag("Player").transform;
        // Searches this object and its ancestors, so the script must sit under the QuestCentipede
        // it reports to.
        qCentipede = this.transform.GetComponentInParent<QuestCentipede>();
	}

    public void StoneBulletShoot() // 애니메이션 이벤트에 등록된 함수
    { 
        _aSource.PlayOneShot(aClip);
        GameObject clone = Instantiate(stoneBulletPrefab, stonePos.transform.position, stonePos.transform.rotation) as GameObject;
        // The bullet gets its level by message, so the prefab needs a LevelSelect(int) receiver or
        // the call has no effect.
        clone.SendMessage("LevelSelect", qCentipede.mLevel);
    }

    public void centiTailAttack()
    {
        // The spawn point is taken when the call runs, so a tail lands where the player stood at
        // that moment.
        GameObject tailClone = Instantiate(cintiTailRoot, _playerPos.transform.position, _playerPos.transform.rotation) as GameObject;
        tailClone.transform.GetComponentInChildren<CentiTail>().LevelSelect(qCentipede.mLevel);
    }
    public void CentiDieprcess()
    {
        qCentipede.EnemyDie();
    }
}

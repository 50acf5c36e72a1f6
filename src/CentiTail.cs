using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One tail strike: dust warning for 1 s, impact animation, then the whole root is destroyed 1.5 s
/// later.
/// </summary>
public class CentiTail : MonoBehaviour
{
    AudioSource _aSource;
    public AudioClip aClip;                   // 꼬리 공격시 발생하는 사운드
    Animation _ani;
    Transform _bulletTargetPos;                
    public GameObject dustFx;                 // 꼬리 떨어지기 전 발생하는 파티클
    public GameObject dustBoomFx;             // 꼬리 공격시 발생하는 파티클
    public GameObject hitGroundFx;            // 꼬리에 맞았을시 발생하는 파티클
    public GameObject root;                   // 꼬리 파괴를 위해 필요한 오브젝트
    QuestCentipede qCentipade;
    public int mLevel = 1;                    // 게임 난이도
    public int attackPerDivi = 10;            // 플레이어 데미지를 얼마만큼 나눌것인가

	void Awake()
	{
        
        _aSource = GetComponent<AudioSource>();
        _ani = transform.GetComponent<Animation>();
        // Needs an object named exactly "BulletTarget" in the scene, or Awake throws.
        _bulletTargetPos = GameObject.Find("BulletTarget").transform;
	}
	
	// Use this for initialization
	void Start ()
    {
        StartCoroutine(TailAttack());
	}


    /// <summary>
    /// 센티 꼬리 공격 코루틴
    /// </summary>
    IEnumerator TailAttack()
    {
        dustFx.SetActive(true);
        yield return new WaitForSeconds(1f);
        dustFx.SetActive(false);
        dustBoomFx.SetActive(true);
        _ani.Play("centiTailAni");
        yield return new WaitForSeconds(1.5f);
        // Destroys root rather than this object so the whole spawned tail hierarchy and its
        // effects go together.
        Destroy(root);
    }

    /// <summary>
    /// 외부에 있는 퀘스트센티피드에 레벨을 전역적으로 컨트롤 하는 함수
    /// </summary>
    public void LevelSelect(int level)
    {
        mLevel = level;
    }

    /// <summary>
    /// 애니메이션 이벤트에 등록된 함수
    /// </summary>
    public void EnemySightProcessAttack()
    {
        _aSource.PlayOneShot(aClip);
        // Integer Random.Range excludes the upper bound: level 3 gives 3 to 5. At level 1 it
        // always gives 1, and at level 0 it gives 0.
        int addDamage = Random.Range(mLevel, mLevel * 2);

        // Damage scales with the player's boosted health, e.g. base 1000 with option 20 gives 1000
        // + 200 = 1200, and 1200 / 10 + addDamage = 120 + addDamage.
        int maxHp = PlayerData.Instance.baseHealth + (int)(PlayerData.Instance.baseHealth * CharacterPanel.Instance.optionHealth * 0.01f);
		int playerDamage = (maxHp / attackPerDivi) + addDamage;
        
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");

        foreach(GameObject target in players)
        {
            float targetDist = Vector3.Distance(this.transform.position, target.transform.position);
            // Only players within 3 units of the tail when the event fires take the hit; each one
            // hit also spawns a ground effect.
            if (targetDist < 3f)
            {
                target.SendMessage("PlayerDamage", playerDamage);
                Instantiate(hitGroundFx, _bulletTargetPos.transform.position, _bulletTargetPos.transform.rotation);    
            } 
        }
    }
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Helper robot that lives for lifeTime seconds, turns toward the nearest "Monster"-tagged object
/// and fires once per coolTime while any monster is within 40 units.
/// </summary>
public class RobotOtionProcess : MonoBehaviour {

    AudioSource _aSource;                           // 발사 사운드
    public AudioClip aClip;

    public GameObject optionRobotMesh;              // 옵션로봇 메시필터
    public GameObject spawnFx;                      // 옵션로봇 스폰 이펙트
    public GameObject delFx;                        // 옵션로봇 삭제 이펙트
    public GameObject bullet;                       // 발사 총알
    public Transform bulletPos;                     // 총알 생성 위치

    public float coolTime = 3.0f;                   // 공격 딜레이
    public float tempTime;                          // 공격 초기화 변수
    public float lifeTime = 10.0f;                  // 삭제 딜레이
    float tempLifeTime;                             // 삭제 초기화 변수

    public Animation _ani;                          // 옵션로봇 애니메이션

    private bool _isClosest;                        // 가장 가까운 몬스터 판단

    void Awake()
    {
        _aSource = GetComponent<AudioSource>();     
    }

    void Start()
    {
        StartCoroutine(SapwnOptionRobot());
    }

    void Update()
    {
        FindClosestMonster();

        // 옵션로봇 존재시간 삭제 증가로직
        if (tempLifeTime >= lifeTime)
        {
            Instantiate(delFx, optionRobotMesh.transform.position, optionRobotMesh.transform.rotation);
            Destroy(gameObject);
        }
        tempLifeTime += Time.deltaTime;

        // 옵션로봇 공격 딜레이 증가 로직
        tempTime += Time.deltaTime;
    }

    // 가까운 몬스터를 검색하는 로직
    void FindClosestMonster()
    {
        // The outer loop only decides whether some monster is within 40 units; each monster in
        // range repeats the full nearest-monster search, so one frame can aim and call ShootBullet
        // several times.
        foreach (GameObject monster in GameObject.FindGameObjectsWithTag("Monster"))
        {
            float dist = Vector3.Distance(transform.position, monster.transform.position);

            // 최소 거리 판단
            if (dist < 40.0f)
            {
                /* 몬스터 오브젝트 배열 검색 */
                if (GameObject.FindGameObjectWithTag("Monster") != null)
                {
                    GameObject[] gos = GameObject.FindGameObjectsWithTag("Monster");
                    GameObject closest = null;

                    // 최소값 초기화
                    float distance = Mathf.Infinity;

                    // 현재 위치 벡터
                    Vector3 position = transform.position;

                    foreach (GameObject go in gos)
                    {
                        // 몬스터 위치 벡터 - 현재 위치 벡터
                        Vector3 diff = go.transform.position - position;

                        // diff.sqrMagnitude = diff.x * diff.x + diff.y * diff.y + diff.z * diff.z
                        float curDistance = diff.sqrMagnitude;

                        if (curDistance < distance)
                        {
                            closest = go;
                            distance = curDistance;
                        }
                    }

                    if (!_isClosest)
                    {
                        /* 가까운 몬스터 판별 로직 */
                        Quaternion rotation = Quaternion.LookRotation(closest.transform.position - transform.position);
                        // With a factor of 100, Slerp's t reaches 1 once a frame takes 10 ms or
                        // more (1/100 s), so the turn is effectively instant at normal frame
                        // rates.
                        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 100.0f);

                        /* 발사체 발사 확인 */
                        ShootBullet();
                    }
                }
                else
                {
                    return;
                }
            }
        }
    }

    // 옵션로봇 공격
    void ShootBullet()
    {
        // Several calls in one frame still fire once, since the first shot resets tempTime to 0.
        if (tempTime >= coolTime)
        {
            _aSource.PlayOneShot(aClip);
            Instantiate(bullet, bulletPos.position, bulletPos.rotation);
            tempTime = 0;
        }
    }

    // 옵션 로봇 스탠바이~스폰완료 코루틴 로직
    IEnumerator SapwnOptionRobot()
    {
        // Slows the spawn animation to half speed while the spawn effect plays.
        _ani["OptionAni"].speed = 0.5f;
        spawnFx.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        tempLifeTime = 0;
        optionRobotMesh.SetActive(true);
    }
}

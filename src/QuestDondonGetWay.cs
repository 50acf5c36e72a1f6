/*
 * Quest target that waits at the first path point until the player comes within eyesightDistance,
 * then runs between path points on a NavMeshAgent. Each arrival starts an idle pause of maxTime
 * before the next run, and touching the player finishes the quest and destroys root.
 */
using UnityEngine;

public class QuestDondonGetWay : MonoBehaviour
{
    public GameObject root;
    public GameObject questEndFxPrefab;
    public GameObject dashFx;
    public Transform[] pathPos;
    
    Animation _ani;
    Transform playerPos;
    UnityEngine.NavMeshAgent nvAgent;
    float distance;
    public float eyesightDistance;

    public int pathNum;

    float coolTime;
    public float maxTime;
    public bool isStart;
    public bool isTemp;

    void Awake()
    {
        _ani = transform.GetComponent<Animation>();
        nvAgent = transform.GetComponent<UnityEngine.NavMeshAgent>();
        _ani["Idle"].speed = 0.5f;
        _ani["Run"].speed = 1.2f;
    }

    void Start()
    {
        playerPos = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        pathNum = 1;
        transform.position = pathPos[0].position;
        _ani.Play("Idle");
    }

    void Update()
    {
        distance = Vector3.Distance(playerPos.position, transform.position);

        // isTemp makes this trigger once, so the runner never returns to waiting even if the
        // player falls behind.
        if (distance < eyesightDistance && isTemp == false)
        {
            isStart = true;
            nvAgent.destination = pathPos[pathNum].position;
            isTemp = true;
        }

        if (isStart == true)
        {
            Patrol();
        }

        if (_ani.IsPlaying("Run"))
        {
            dashFx.SetActive(true);
        }
        else
        {
            dashFx.SetActive(false);
        }

        // coolTime keeps decreasing without bound while running, so only arrivals reset it.
        coolTime -= Time.deltaTime;
    }

    void Patrol()
    {
        // Arrival is detected within one unit of the target.
        if (Vector3.Distance(transform.position, pathPos[pathNum].position) < 1f)
        {
            _ani.Play("Idle");
            coolTime = maxTime;
            nvAgent.speed = Random.Range(21f, 25f);
            pathNum = pathNum + Random.Range(0, 3) + 1;
            if (pathNum >= 10)
            {
                pathNum = 1;
            }
            coolTime = maxTime;
        }

        if (coolTime <= 0)
        {
            nvAgent.destination = pathPos[pathNum].position;
            _ani.Play("Run");
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            Instantiate(questEndFxPrefab, transform.position, transform.rotation);
            transform.GetComponent<ResultItemProcess>().QuestCheckProcess();
            Destroy(root);
        }
    }
}

using System;
using UnityEngine;


/// <summary>
/// Moves the hazard along the pathPos waypoints with a NavMeshAgent, and switches to following the
/// player inside traceDist.
/// </summary>
public class TornadoProcess : MonoBehaviour
{
    public Transform[] pathPos;
    public int pathNum;

    private UnityEngine.NavMeshAgent nvAgent;
    private Transform playerPos;
    private float distance;

    public float pathDistance;
    public float traceDist;
    public float attackDist;

    // Use this for initialization
    void Start()
    {
        nvAgent = transform.GetComponent<UnityEngine.NavMeshAgent>();
        playerPos = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        // Only pathPos[0] is detached. Waypoints 1 to 9 are used later, so pathPos needs at least
        // 10 entries.
        pathPos[0].parent = null; // 말뚝은 재생시 몸체로 부터 분리 

        // Picks a start waypoint from 1 to 9; Range with ints excludes the upper bound.
        pathNum = UnityEngine.Random.Range(1, 10);
        transform.position = pathPos[pathNum].position;
        nvAgent.destination = pathPos[pathNum].position;        // 몸체의 초기 위치와 목적지를 임의로 고른 말뚝의 위치로 설정

    }

    // Update is called once per frame
    void Update()
    {
        distance = Vector3.Distance(playerPos.position, this.transform.position);
        pathDistance = Vector3.Distance(pathPos[pathNum].position, this.transform.position);
        // At exactly traceDist neither branch runs, so the agent keeps its last destination.
        if (distance > traceDist)
        {
            Patrol();
        }
        if (distance < traceDist)
        {
            Chase();
        }
        if(distance  < attackDist)
        {
            Attack();
        }
    }
        
    

    void Patrol()
    {
        // The index advances once the agent is within 1 of the waypoint.
        if (pathDistance < 1.0f)
        {
            pathNum++;
            // Patrolling restores the wider detection range that Attack narrowed.
            traceDist = 60;
            // Wraps back to 1, never 0, so pathPos[0] is not part of the patrol loop.
            if (pathNum == 10)
                pathNum = 1;
        }
        nvAgent.speed = 8;
        nvAgent.destination = pathPos[pathNum].position;        // 매 프레임마다 도착 지점을 목적지로 표시 
    }

    void Chase()
    {
        nvAgent.destination = playerPos.position;
    }
    void Attack()
    {
        nvAgent.speed = 6;
        // Narrows traceDist while the player is within attack range. Patrol sets it back to 60 on
        // reaching the next waypoint.
        traceDist = 30;
    }
}

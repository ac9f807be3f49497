/*
 * Walks a NavMeshAgent around patrolWayPoints in a loop. Awake caches the agent, and each Update
 * sets the patrol speed and plays IDLE while the agent waits at a point or Walking while it moves.
 * After patrolWaitTime the index moves on to the next point.
 */
using UnityEngine;

public class DinoAI : MonoBehaviour
{
    public float patrolSpeed = 2f;                         
    public float chaseSpeed = 5f;                          
    public float chaseWaitTime = 5f;                       
    public float patrolWaitTime = 1f;                      
    public GameObject[] patrolWayPoints;
    public GameObject[] patrolRunningWayPoints;
    private NavMeshAgent nav;                              
    private Transform player;
    private float chaseTimer;                              
    private float patrolTimer;
    private int wayPointIndex;
    private int RunningwayPointIndex;
    private bool runDino;
    private int i;
    void Awake()
    {
        nav = GetComponent<NavMeshAgent>();
    }
    void Update()
    {
        Patrolling();
    }
    void Patrolling()
    {
        nav.speed = patrolSpeed;
        // Arrival uses the agent's own remaining path distance against its stopping distance, so
        // the wait timer only builds up while the agent stands at a point.
        if (nav.remainingDistance <= nav.stoppingDistance)
        {
            animation.Play("IDLE", PlayMode.StopAll);
            patrolTimer += Time.deltaTime;

            if (patrolTimer >= patrolWaitTime)
            {
                // Wraps from the last index back to 0. patrolWayPoints needs at least one entry,
                // or the destination lookup below throws.
                if (wayPointIndex == patrolWayPoints.Length - 1)
                {
                    wayPointIndex = 0;
                }
                else
                {
                    wayPointIndex++;
                }
                patrolTimer = 0;
            }
        }
        else
        {
            animation.Play("Walking", PlayMode.StopAll);
            patrolTimer = 0f;
        }
        nav.destination = patrolWayPoints[wayPointIndex].transform.position;

    }
    void DinoRunTrue()
    {
        runDino = true;
    }

}

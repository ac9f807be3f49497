/*
 * Walks a CharacterController through waypoint transforms, pausing at each one and turning toward
 * the next. Start fills the array from scene objects picked by this object's tag. Update moves the
 * index forward to the end and, when loop is set, back again. patrol steers, applies gravity and
 * advances the index after each pause, and IsGrounded reads the collision flags left by the
 * previous Move.
 */
using UnityEngine;

public class MenuPlayerAI : MonoBehaviour
{
    public float patrolSpeed = 3f;
    public Transform[] waypoint;
    public bool loop = true;
    public float dampingLook = 6.0f;
    public AnimationClip idleAnim;
    public AnimationClip walkAnim;
    public AnimationClip runAnim;
    public AnimationClip attackAnim;
    public AnimationClip deathAnim;
    public float pauseDuration;
    private float curTime;
    private int currentWaypoint = 0;

    private CharacterController character;
    private CollisionFlags collisionFlags;
    private float verticalSpeed = 0.0f;
    private float gravity = 20.0f;
    private bool forward = true;

    void Start()
    {
        character = GetComponent<CharacterController>();
        // Only the array's inspector length is used: its entries are replaced by objects named
        // point plus a per-tag offset. For example, enemyPat2 with length 3 takes point6, point7
        // and point8. A missing name makes Find return null and the transform access throw.
        if (gameObject.tag == "enemyPat1")
        {
            for (int i = 0; i < waypoint.Length; i++)
            {
                waypoint[i] = GameObject.Find("point" + (i + 1)).transform;
            }
        }
        else
            if (gameObject.tag == "enemyPat2")
            {
                for (int i = 0; i < waypoint.Length; i++)
                {
                    waypoint[i] = GameObject.Find("point" + (i + 6)).transform;
                }
            }
            else
                if (gameObject.tag == "enemyPat3")
                {
                    for (int i = 0; i < waypoint.Length; i++)
                    {
                        waypoint[i] = GameObject.Find("point" + (i + 12)).transform;
                    }
                }
                else
                    if (gameObject.tag == "enemyPat4")
                    {
                        for (int i = 0; i < waypoint.Length; i++)
                        {
                            waypoint[i] = GameObject.Find("point" + (i + 16)).transform;
                        }
                    }else
                        if (gameObject.tag == "enemyPat5")
                        {
                            for (int i = 0; i < waypoint.Length; i++)
                            {
                                waypoint[i] = GameObject.Find("point" + (i + 22)).transform;
                            }
                        }

    }

    void Update()
    {
        // Forward travel runs until the index passes the last entry, and backward travel until it
        // drops below 0. With loop false the walker then stops; with loop true the direction flips
        // and the index restarts at the matching end.
        if (currentWaypoint < waypoint.Length && forward)
        {
            patrol(forward);
        }
        else
            if (currentWaypoint >= 0 && !forward)
                patrol(forward);
            else
                if (loop)
                {
                    forward = !forward;
                    if (!forward)
                        currentWaypoint = waypoint.Length - 1;
                    else
                        if (forward)
                            currentWaypoint = 0;
                }
    }

    void patrol(bool forw)
    {
        if (IsGrounded())
        {
            verticalSpeed = 0f;
        }
        else
        {
            // Fall speed grows by 20 units/s each second while airborne and resets to 0 on the
            // ground, using flags from the previous frame's Move.
            verticalSpeed -= gravity * Time.deltaTime;
        }
        // set target pos y = moving object pos y because y is the vertical axis
        Vector3 target = waypoint[currentWaypoint].position;
        // Distance is measured on the horizontal plane only, so a waypoint above or below still
        // counts as reached within 0.5 units.
        target.y = transform.position.y;
        Vector3 moveDirection = target - transform.position;
        if (moveDirection.magnitude < 0.5)
        {
            animation.Play(idleAnim.name);
            // A curTime of 0 marks that the pause has not started; it is set on the first idle
            // frame and reset after the index advances.
            if (curTime == 0)
                curTime = Time.time;
            if (Time.time - curTime >= pauseDuration)
            {
                if (forw)
                    currentWaypoint++;
                else
                    currentWaypoint--;
                curTime = 0;
            }
        }
        else
        {
            animation.Play(walkAnim.name);
            var look = Quaternion.LookRotation(target - transform.position);
            // Slerp by deltaTime × dampingLook closes a fraction of the remaining angle each
            // frame, so turning slows as the walker aligns.
            transform.rotation = Quaternion.Slerp(transform.rotation, look, Time.deltaTime * dampingLook);
            // patrolSpeed is in units per second.
            collisionFlags = character.Move((moveDirection.normalized * patrolSpeed + new Vector3(0, verticalSpeed, 0)) * Time.deltaTime);

        }
    }
    bool IsGrounded()
    {
        return (collisionFlags & CollisionFlags.CollidedBelow) != 0;
    }
}

/*
 * Drives an enemy that walks a waypoint path back and forth until a shared attack flag is raised,
 * then moves along the path to the waypoint nearest the player and shoots from there. Start fills
 * the waypoint array from scene objects named "point" plus a number chosen by the object's tag,
 * then schedules a periodic nearest-point check. Each Update either advances patrol, reverses at a
 * path end, or, once attacking, steps toward the closest index and fires when standing on it.
 * Line-of-sight raycasts gate both raising the alarm and damaging the player; Hit applies damage,
 * and OnDestroy increments SpawnerManager's kill counter.
 */
using UnityEngine;

public class playerAI : MonoBehaviour {
	public float patrolSpeed = 3.0f;
	/// <summary>
	/// Patrol copies this into patrolSpeed whenever it moves during an attack, so it becomes the
	/// movement speed from then on.
	/// </summary>
	public float RunSpeed = 0.1f;
	public Transform[] waypoint;
	public bool loop = true;
	public AnimationClip idleAnim;
	public AnimationClip walkAnim;
	public AnimationClip runAnim;
	public AnimationClip attackAnim;
	public AnimationClip deathAnim;
	public AnimationClip hitAnim;
	public AnimationClip reloadAnim;
	public Transform PosGo;
	
	bool attack = false;
	
	public float dampingLook = 6.0f;
	public float pauseDuration = 0.0f;
	/// <summary>
	/// Start timestamp shared by waypoint pauses and the fire cooldown; 0 means no timer is
	/// running.
	/// </summary>
	private float curTime = 0.0f;
	/// <summary>
	/// Patrol can push this to waypoint.Length or -1, which is how Update detects the end of the
	/// path.
	/// </summary>
	private int currentWaypoint;
	
	private float gravity = 20.0f;
	private CharacterController character;
	private CollisionFlags collisionFlags;
	private float verticalSpeed = 0.0f;
	
	
	public LayerMask playerLayer;
	private bool forward = true;
	public float attackRange = 15;
	public float fireRange = 50;
	public Transform Player;
	private float health = 100;
	private RaycastHit hit;
	public float timeBetweenFireShots = 0.3f;
	public float damage = 5;
	public float ownDamage = 20;
	private int closestIndex;
	
	private bool dead = false;
	
	public GameObject muzleFlash;
	private  GameObject obj;
	public int Bullets = 20;
	bool Reload = false;
	public GameObject blood;
	public GameObject ragdoll;
	
	void Start () {
		character = GetComponent<CharacterController>();
		Player = GameObject.FindGameObjectWithTag("Player").transform;
		// The tag picks a number offset, e.g. enemyPat2 with 3 waypoints looks up point6, point7
		// and point8; the array length comes from the inspector.
		if (gameObject.tag == "enemyPat1")
		{
			for (int i=0; i<waypoint.Length; i++)
				waypoint[i] = GameObject.Find("point" + (i+1)).transform;
		}
		else if (gameObject.tag == "enemyPat2")
		{
			for (int i=0; i<waypoint.Length; i++)
				waypoint[i] = GameObject.Find("point" + (i+6)).transform;
		}
			else if (gameObject.tag == "enemyPat3")
		{
			for (int i=0; i<waypoint.Length; i++)
				waypoint[i] = GameObject.Find("point" + (i+12)).transform;
		}
			else if (gameObject.tag == "enemyPat4")
		{
			for (int i=0; i<waypoint.Length; i++)
				waypoint[i] = GameObject.Find("point" + (i+16)).transform;
		}
			else if (gameObject.tag == "enemyPat5")
		{
			for (int i=0; i<waypoint.Length; i++)
				waypoint[i] = GameObject.Find("point" + (i+22)).transform;
		}
			else if (gameObject.tag == "enemyPat6")
		{
			for (int i=0; i<waypoint.Length; i++)
				waypoint[i] = GameObject.Find("point" + (i+28)).transform;
		}
			else if (gameObject.tag == "enemyPat7")
		{
			for (int i=0; i<waypoint.Length; i++)
				waypoint[i] = GameObject.Find("point" + (i+31)).transform;
		}
			else if (gameObject.tag == "enemyPat8")
		{
			for (int i=0; i<waypoint.Length; i++)
				waypoint[i] = GameObject.Find("point" + (i+34)).transform;
		}
			else if (gameObject.tag == "enemyPat9")
		{
			for (int i=0; i<waypoint.Length; i++)
				waypoint[i] = GameObject.Find("point" + (i+37)).transform;
		}
			else if (gameObject.tag == "enemyPat10")
		{
			for (int i=0; i<waypoint.Length; i++)
				waypoint[i] = GameObject.Find("point" + (i+40)).transform;
		}
					
		// First check after 2 seconds, then every 10 seconds.
		InvokeRepeating ("CheckClosestPoint", 2.0f, 10f);
	}
 
	 void Update () {
		///Attack flag
		if (dead) return;
			// Once the shared flag is set, attack stays true for this enemy; nothing here clears
			// it.
			if (SpawnerManager.ATTACK) {
				attack = true;
			}
		
		 // With 4 waypoints going forward, arriving at the last one makes the index 4; the next
		 // frame falls to the loop branch, which sets forward false and the index to 3.
		 if(currentWaypoint < waypoint.Length  && !attack && forward == true)
		{
			patrol(forward);
		}
		else if(currentWaypoint >= 0  && !attack && forward == false)
		{
			patrol(forward);
		}
		else if (loop && !attack)
		{	

			forward = !forward;
			if(forward == false && !attack)				
				currentWaypoint = waypoint.Length - 1;
			else if(forward == true)
				currentWaypoint = 0;
					
		}
		
		// Raising the shared flag switches every enemy that reads it in its next Update.
		if (isPlayerinRange(attackRange))
		{
			
			SpawnerManager.ATTACK = true;
			pauseDuration = 0.0f;
			
			closestIndex = findClosestPoint();
		}
		
		if (attack)///if attack
		{
			
			
			closestIndex = findClosestPoint();
			// Patrol may have left the index one past either end of the path.
			currentWaypoint = Mathf.Clamp(currentWaypoint, 0, waypoint.Length - 1);
			// The enemy only fires while standing at the waypoint closest to the player.
			if (currentWaypoint == closestIndex)
			{
				if (isPlayerinRange(fireRange) && !SpawnerManager.GAMEOVER)
				{
					
					transform.LookAt(Player);
					
					// Otherwise the reload branch plays the reload animation, refills to 20
					// bullets and clears Reload in the same frame.
					if (!Reload && !animation.IsPlaying(reloadAnim.name))
					{
					/// attack player
					
					animation.Play(attackAnim.name);
					AttackPlayer(fireRange);
					
					}
					else
					{
					   //reload pistol
						animation[reloadAnim.name].speed = 0.7f;  
						animation.Play(reloadAnim.name, PlayMode.StopAll);
						Bullets = 20;
						Reload = false;
					}
				
				}
				
			}
			/// if currentwaypoint is behind, close in on player
			else if (currentWaypoint < closestIndex)
			{
				patrol(true);
			}
			else
			{
				patrol(false);
			}
		}
	}
	void CheckClosestPoint()
	{
		if (attack)
		closestIndex = findClosestPoint();
		
	}
	int findClosestPoint()
	{
		// Linear scan starting from waypoint 0, so at least one waypoint is required; ties keep
		// the lower index.
		float closestDis = Vector3.Distance(waypoint[0].transform.position, Player.position);
		int clindex = 0;
		for (int i = 0; i < waypoint.Length; i++)
		{
			if ( closestDis > Vector3.Distance(waypoint[i].transform.position, Player.position))
			{
				closestDis = Vector3.Distance(waypoint[i].transform.position, Player.position);
				clindex = i;
			}
		}
		return clindex;
	}

	
	void patrol (bool forw)
	{
		// Reads the flags from the previous Move, so the first call applies gravity before any
		// contact is known.
		if(IsGrounded()){
			verticalSpeed = 0.0f;
		}
		else
		{
			verticalSpeed -= gravity * Time.deltaTime;
		}
		
		///look at the point
		Vector3 p = waypoint[currentWaypoint].position;
		p.y = transform.position.y;
		Vector3 relativePos = p - transform.position;

		// Within 0.5 units horizontally counts as arrived: idle for pauseDuration, then step the
		// index.
		if(relativePos.magnitude < 0.5f)
		{
			animation.Play(idleAnim.name);
			if(curTime == 0.0f)
				curTime = Time.time;
			if(Time.time - curTime >= pauseDuration)
			{

				if (forw)
					currentWaypoint += 1;
				else
					currentWaypoint -= 1;
				
				curTime = 0.0f;
				
			}
		}
		else
		{
			
			if (attack)
			{
				animation.Play(runAnim.name);
				patrolSpeed = RunSpeed;
			}
			else
				animation.Play(walkAnim.name);
			///rotate look at
			Quaternion rotation = Quaternion.LookRotation(p - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * dampingLook);
			
			// Normalized horizontal direction times speed plus vertical speed, scaled by frame
			// time.
			collisionFlags = character.Move((relativePos.normalized * patrolSpeed + new Vector3(0, verticalSpeed, 0)) * Time.deltaTime);
			
		}
		
	}
	
	
	
	bool IsGrounded() {
		return (collisionFlags & CollisionFlags.CollidedBelow) != 0;
	}
	

	void AttackPlayer( float range)
	{
		// The sound starts whether or not the ray hits the player.
		if (!audio.isPlaying)
			audio.Play ();
		Vector3 dirToPlayer = Player.transform.position - transform.position;
		// Unlike isPlayerinRange, this ray starts at the enemy's own position rather than PosGo.
		if (Physics.Raycast(transform.position, dirToPlayer, out hit, range, playerLayer) && hit.collider.tag == "Player")
			{
				Debug.DrawLine(PosGo.position, hit.point, Color.red);
				if(curTime == 0.0f)
				curTime = Time.time;
				// One shot per timeBetweenFireShots interval, timed with the same curTime that
				// patrol pauses use.
				if(Time.time - curTime >= timeBetweenFireShots)
				{
				
						obj = Instantiate(muzleFlash, PosGo.transform.position, PosGo.transform.rotation) as GameObject;
				
				
				hit.collider.gameObject.SendMessage("SubtractHealth", damage, SendMessageOptions.DontRequireReceiver);
					curTime = 0.0f;
					// From 20, shots one through twenty count down to 0; the twenty-first still
					// deals damage and sets Reload.
					if (Bullets > 0)
					Bullets -= 1;
					else
					{
						Reload = true;
					}
				
				
				}
			}
		}
	bool isPlayerinRange( float range)
	{
		
		// The cheap distance test runs first; the ray from PosGo must then hit a Player-tagged
		// collider first, so anything else on playerLayer in between blocks sight.
		float distance = Vector3.Distance(transform.position, Player.position);
		if (distance < range)
		{
			Vector3 dirToPlayer = Player.transform.position - PosGo.transform.position;
			if (Physics.Raycast(PosGo.position, dirToPlayer, out hit, range, playerLayer))
			{
				Debug.DrawLine(PosGo.position, hit.point, Color.green);
				if (hit.collider.tag == "Player")
					return true;
				else 	
					return false;
			}
			else
				return false;
			
		}
		
		return false;
	}
	/// <summary>
	/// Each hit while health is above zero subtracts ownDamage and spawns blood for 0.3 s; with 100
	/// health and 20 per hit, five hits reach 0 and the sixth kills.
	/// </summary>
	void Hit(RaycastHit hit)
	{
		if (!dead)
		{
			if (health > 0)
			{
				health -= ownDamage;
				///insert blood object here
		 		GameObject obj = Instantiate(blood,hit.point, Quaternion.identity) as GameObject;
				Destroy (obj, 0.3f);
			}
			else{	
				
				dead = true;
				// Deactivating hides the enemy at once; the delayed Destroy later triggers
				// OnDestroy.
				Instantiate(ragdoll, transform.position, transform.rotation);
				gameObject.SetActive(false);
				Destroy (gameObject,4.0f);
			}
		}
		
	}

	void PlaceRagdoll()
	{
	Instantiate(ragdoll, transform.position, transform.rotation);
	}
	void OnDestroy()
	{
		// Runs whenever this object is destroyed, including the delayed Destroy in Hit.
		SpawnerManager.ENEMIES_KILLED++;
	}
}

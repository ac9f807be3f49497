/*
 * On Start, tells physics to stop reporting collisions between this object's collider and the
 * assigned other collider.
 */
using UnityEngine;


public class IgnoreCollider : MonoBehaviour 
{
	public Collider otherCollider;
	
	void Start ()
    {
		Physics.IgnoreCollision(transform.collider, otherCollider);
	}
}

using UnityEngine;

/// <summary>
/// The player's gun: fires along its forward at most once per fireRate seconds; what the ray hits
/// is sent "Hit" with the hit.
/// </summary>
public class Gun : MonoBehaviour
{
    public int clipSize = 30;
    public int currentRounds = 30;
    public float fireRate = 0.1f;
    public float range = 100;
    private float nextFireTime;

    public void Fire()
    {
        if (Time.time < nextFireTime)
            return;
        nextFireTime = Time.time + fireRate;
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit, range))
            hit.collider.gameObject.SendMessage("Hit", hit, SendMessageOptions.DontRequireReceiver);
        // One round a shot; an empty clip is filled again.
        currentRounds--;
        if (currentRounds == 0)
            currentRounds = clipSize;
    }
}

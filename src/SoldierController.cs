using UnityEngine;

/// <summary>
/// The player: fires the gun while GameGUI.fire is held, and each cover press toggles crouch, which
/// lowers it by crouchDepth behind the cover in front of it and raises it again. Dead, it does nothing.
/// </summary>
public class SoldierController : MonoBehaviour
{
    public static bool crouch;
    public static bool dead;
    public float crouchDepth = 0.8f;
    private Gun gun;

    void Start()
    {
        gun = GetComponent<Gun>();
        // Both are static, so a new game scene starts standing and alive.
        crouch = false;
        dead = false;
    }

    void Update()
    {
        if (dead)
            return;
        if (GameGUI.fire)
            gun.Fire();
        if (GameGUI.cover)
        {
            crouch = !crouch;
            Vector3 p = transform.position;
            p.y += crouch ? -crouchDepth : crouchDepth;
            transform.position = p;
        }
    }
}

using UnityEngine;

/// <summary>
/// The gun in the weapon holder: launches a projectile from the gun end.
/// </summary>
public class RangedWeapon : MonoBehaviour
{
    public Transform gunEnd;
    public GameObject projectile;
    public float projectileSpeed = 20f;
    public float projectileLifetime = 2f;

    [PunRPC]
    void LaunchProjectile()
    {
        GameObject shot = Instantiate(projectile, gunEnd.position, gunEnd.rotation);

        // The hit counts for the player holding this gun.
        shot.GetComponent<DamageDealer>().playerThatHoldTheWeapon = GetComponentInParent<PlayerController>().gameObject;
        shot.GetComponent<Rigidbody>().velocity = gunEnd.forward * projectileSpeed;

        Destroy(shot, projectileLifetime);
    }
}

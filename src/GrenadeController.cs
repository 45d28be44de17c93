using UnityEngine;

/// <summary>
/// A thrown grenade or a set TNT: after its fuse it explodes, and the explosion's particles hurt in the
/// name of its owner.
/// </summary>
public class GrenadeController : MonoBehaviour
{
    public PhotonPlayer owner;
    public GameObject explosionEffect;
    public float fuse = 3f;

    void Start()
    {
        Invoke("Explode", fuse);
    }

    void Explode()
    {
        GameObject explosion = Instantiate(explosionEffect, transform.position, Quaternion.identity);

        // Read by PlayerController.OnParticleCollision, to credit the hit.
        explosion.GetComponent<PlayerThatInstantiate>().playerThatInstantiate = owner;

        Destroy(explosion, 2f);
        Destroy(gameObject);
    }
}

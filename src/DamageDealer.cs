using UnityEngine;

/// <summary>
/// A weapon's hurting part: a player it touches takes the damage in the holder's name, an enemy takes it too.
/// </summary>
public class DamageDealer : MonoBehaviour
{
    public GameObject playerThatHoldTheWeapon;
    public int damage = 10;

    void OnTriggerEnter(Collider other)
    {
        PlayerHealthController player = other.GetComponentInParent<PlayerHealthController>();
        if (player && player.gameObject != playerThatHoldTheWeapon)
            player.photonView.RPC("TakeDamage", PhotonTargets.All, damage, playerThatHoldTheWeapon.GetComponent<PhotonView>().owner);

        Enemy enemy = other.GetComponentInParent<Enemy>();
        if (enemy)
            enemy.TakeDamage(damage);
    }
}

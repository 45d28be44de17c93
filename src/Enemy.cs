using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// An enemy's attack and health; when its health runs out it drops one of its items' pickups and is removed.
/// </summary>
public class Enemy : MonoBehaviour
{
    public int health = 100;
    public List<string> itemsName = new List<string>();

    private StateController _controller;

    void Awake()
    {
        _controller = GetComponent<StateController>();
    }

    public void Attack()
    {
        _controller.chaseTarget.GetComponent<PhotonView>().RPC("TakeDamageFromEnemy", PhotonTargets.All, _controller.enemyStats.attackDamage);
    }

    public void TakeDamage(int amount)
    {
        if (health <= 0) return;

        health -= amount;
        if (health > 0) return;

        // The master client drops the pickup as a room object, so every client sees the same one.
        if (PhotonNetwork.isMasterClient && itemsName.Count > 0)
            PhotonNetwork.InstantiateSceneObject(itemsName[Random.Range(0, itemsName.Count)], transform.position, Quaternion.Euler(new Vector3(0, 0, 90)), 0, null);

        Destroy(gameObject);
    }
}

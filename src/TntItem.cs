/*
 * TNT item that works only while the local player is alive and has at least one unit. It spends
 * one and has every client run LaunchTnt on that player.
 */
using UnityEngine;

public class TntItem : Item
{
    private GameObject _player;

    protected override bool ItemBehaviour()
    {
        _player = GetPlayerLastReference();

        if (_player.GetComponent<PlayerController>().isDead) return false;
        if (quantity - 1 < 0) return false;

        quantity--;
        _player.GetComponent<PhotonView>().RPC("LaunchTnt", PhotonTargets.All);
        return true;
    }

    private GameObject GetPlayerLastReference()
    {
        return GameController.controller.PlayerLastReference;
    }
}

/*
 * Protection item that works only while the local player is alive and has a unit left. It spends
 * one and has every client run Protection on that player.
 */
using UnityEngine;

public class ProtectionItem : Item
{
    private GameObject _player;

    protected override bool ItemBehaviour()
    {

        _player = GetPlayerLastReference();

        if (_player.GetComponent<PlayerController>().isDead) return false;
        if (quantity - 1 < 0) return false;

        quantity--;
        _player.GetComponent<PhotonView>().RPC("Protection", PhotonTargets.All);
        return true;
    }

    private GameObject GetPlayerLastReference()
    {
        return GameController.controller.PlayerLastReference;
    }
}

/*
 * Medicine item that heals the local player by cureAmount and spends one unit. It returns false,
 * so Item.Use starts no cooldown, when the player is dead, already at max health or out of units.
 */
using UnityEngine;

public class MedicineItem : Item
{
    public int cureAmount = 30;
    private GameObject _player;

    protected override bool ItemBehaviour()
    {
        _player = GetPlayerLastReference();

        if (_player.GetComponent<PlayerController>().isDead) return false;
        if (_player.GetComponent<PlayerHealthController>().currentHealth == PlayerHealthController.maxHealth) return false;
        if (quantity - 1 < 0) return false;

        quantity--;
        _player.GetComponent<PlayerHealthController>().ReceiveLife(cureAmount);
        return true;
    }

    private GameObject GetPlayerLastReference()
    {
        return GameController.controller.PlayerLastReference;
    }
}

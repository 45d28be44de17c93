/*
 * Every frame, once a local player exists, copies that player's inventory list onto the HUD slots
 * by index, so slot i gets the i-th item or is cleared.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ItemsController : MonoBehaviour
{
    private List<GameObject> _playerItems;

    public List<GameObject> slots;


	// Update is called once per frame
	void Update () 
    {
        if (GameController.controller.PlayerLastReference)
        {
            _playerItems = GameController.controller.PlayerLastReference.GetComponent<PlayerInventory>().GetItems();

            FillSlotItems();
        }
       
	}

    private void FillSlotItems()
    {
        for (int i = 0; i < slots.Count; i++)
        {
            // ElementAtOrDefault returns null past the end of the list, so slots beyond the item
            // count are cleared.
            if (_playerItems.ElementAtOrDefault(i) != null)
            {
                slots[i].GetComponent<ItemSlot>().SetItem(_playerItems[i]);
            }
            else
            {
                slots[i].GetComponent<ItemSlot>().RemoveItem();
            }
        }
    }
}

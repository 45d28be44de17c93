using UnityEngine;
using System.Collections.Generic;

public class PlayerInventory : MonoBehaviour
{
	public List<GameObject> items = new List<GameObject>();

	//Instantiate the items
	void Start()
	{
		for (int i = 0; i < items.Count; i++) {
			// Each prefab reference is replaced by its own instance, so quantity changes hit
			// copies, not the assets.
			items [i] = Instantiate (items [i]);
		}
	}

	//Verify if there´s item with quantity equals to zero to remove them
	void Update()
	{
		// Iterates backwards so a removal does not skip the next item.
		for (int i = items.Count - 1; i >= 0; i--) {
			if (items [i].GetComponent<Item> ().quantity == 0)
				items.Remove (items [i]);
		}
	}

	//Get item by index
	public GameObject GetItem(int index)
	{
		// An index past the end is logged and throws.
		if (index > items.Count - 1) {
			Debug.Log ("There´s no item with that index.");
			throw new System.Exception ("There´s no item with that index.");
		}

		return items [index];
	}

	//Get the items list
	public List<GameObject> GetItems()
	{
		return items;
	}

	public void AddItem(GameObject item)
	{
	//Check if we have this item already 
		foreach (GameObject go in items)
		{
			
			// Items match by itemName. A match adds 1 to its quantity instead of adding a new
			// entry.
			if (go.GetComponent<Item> ().itemName == item.GetComponent<Item> ().itemName)
			{
				//If we have we raise the quantity
				go.GetComponent<Item> ().quantity += 1;

				return;
			}
		}


		//if we don´t have then we add it
		items.Add(Instantiate (item));
	}
}

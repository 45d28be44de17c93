using UnityEngine;

/// <summary>
/// Base for usable items; subclasses override ItemBehaviour and return false to refuse a use.
/// </summary>
public class Item : MonoBehaviour
{
    /// <summary>
    /// Sprite to represent this item on the hud display.
    /// </summary>
    public Sprite itemImage;

    public string itemName;

    /// <summary>
    /// Quantity of ammo this item has. If it reaches zero, then this item should be considered unusable.
    /// </summary>
    public int quantity;
	
    /// <summary>
    /// The duration between each use of this item.
    /// </summary>
    public int coolDownDuration;

    /// <summary>
    /// Time in seconds until next item use.
    /// </summary>
    private float _nextReadyTime;

    /// <summary>
    /// Time in seconds remaining from the cooldown.
    /// </summary>
    private float _coolDownTimeLeft;

    /// <summary>
    /// If it's possible to use this item now.
    /// </summary>
    private bool _readyToUse = true;

    /// <summary>
    /// Trigger the use of this item.
    /// </summary>
    public void Use()
    {
        // Cooldown starts only when the behaviour reports success; Use itself never checks
        // ReadyToUse, so callers must.
        bool itemTriggered = ItemBehaviour();

        if(itemTriggered)
            ItemTriggered();
    }

    /// <summary>
    /// Redefines the actual behavior a item.
    /// </summary>
    protected virtual bool ItemBehaviour()
    {
        Debug.Log("Item behaviour need implementation");

        //by default to methods return true
        return true;
    }


    /// <summary>
    /// Time to wait before use the item.
    /// </summary>
    /// <returns>The cooldown time left.</returns>
    public int GetCooldownTimeLeft()
    {
        // Truncated toward zero: 2.7 seconds left reads as 2.
        return (int) _coolDownTimeLeft;
    }

    void Update()
    {
        // _nextReadyTime starts at 0, so a fresh item is ready immediately.
        bool coolDownOver = Time.time > _nextReadyTime;

        if (coolDownOver)
        {
            _readyToUse = true;
        }
        else
        {
            _readyToUse = false;
            CoolDown();
        }
    }

    /// <summary>
    /// Checks if the item is ready to be used.
    /// </summary>
    /// <returns><c>true</c>, if the item is ready, <c>false</c> otherwise.</returns>
    public bool ReadyToUse()
    {
        return _readyToUse;
    }

    /// <summary>
    /// Count the cooldown time.
    /// </summary>
    private void CoolDown()
    {
        _coolDownTimeLeft -= Time.deltaTime;
    }

    /// <summary>
    /// Trigger the cooldown.
    /// </summary>
    private void ItemTriggered()
    {
        // E.g. coolDownDuration 5 at Time.time 12.3 makes the item ready after 17.3.
        _nextReadyTime = coolDownDuration + Time.time;
        _coolDownTimeLeft = coolDownDuration;
    }
}

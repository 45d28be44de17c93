/*
 * HUD slot that shows one Item's sprite, quantity and cooldown. ItemsController calls SetItem or
 * RemoveItem every frame. UseItem passes a use on only when the item is ready, and Update redraws
 * the cooldown mask and the count. When the held item is not ready and its quantity is zero or
 * less, the slot lets go of it and shows the empty sprite saved at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSlot : MonoBehaviour
{
    private Item _item;
    private Image _itemImage;
    private GameObject _coolDownMask;
    private Text _coolDownText;
    private Text _itemQuantity;
    private Sprite _slotWithoutItem;


	// Use this for initialization
	void Start ()
    {
        SetComponents();
        // The sprite the Image starts with becomes the empty-slot picture, restored whenever no
        // item is held.
        _slotWithoutItem = _itemImage.sprite;
	}

    // Update is called once per frame
    void Update()
    {
        CoolDownMaskHandle();
        UpdateDisplayText();
    }

    private void UpdateDisplayText()
    {
        if (!_item) return;

        _itemQuantity.text = _item.quantity.ToString();
    }

    private void CoolDownMaskHandle()
    {
        if (!_item)
        {
            _coolDownMask.SetActive(false);
            _itemImage.sprite = _slotWithoutItem;
            _itemQuantity.text = string.Empty;

            return;
        }

        if (_item.ReadyToUse())
        {
            _coolDownMask.SetActive(false);
        }
        else
        {


            if (_item.quantity <= 0)
            {
                _item = null;
                _itemImage.sprite = _slotWithoutItem;
                _itemQuantity.text = string.Empty;
                return;
            }

            _coolDownMask.SetActive(true);
            // Fill fraction of the mask: 2 seconds left of a 5-second cooldown gives 0.4. The time
            // left is truncated to an int first, so 2.7 seconds is drawn as 2 and the text shows
            // 2.
            _coolDownMask.GetComponent<Image>().fillAmount = (float) _item.GetCooldownTimeLeft() / _item.coolDownDuration;
            _coolDownText.text = _item.GetCooldownTimeLeft().ToString();
        }
    }

    private void SetComponents()
    {
        _itemImage = GetComponent<Image>();
        if (!_itemImage)
        {
            Debug.Log("Item image not found");
        }

        _coolDownMask = transform.FindChild("CoolDownMask").gameObject;
        if (!_coolDownMask)
        {
            Debug.Log("CoolDownMasknot found");
        }

        _coolDownText = _coolDownMask.transform.FindChild("CoolDownText").GetComponent<Text>();
        if (!_coolDownText)
        {
            Debug.Log("CoolDownText not found");
        }

        _itemQuantity = transform.FindChild("ItemQuantity").GetComponent<Text>();
        if (!_itemQuantity)
        {
            Debug.Log("Item Quantity not found");
        }
    }

    public void SetItem(GameObject item)
    {
        _item = item.GetComponent<Item>();
        _itemImage.sprite = _item.itemImage;
        _itemQuantity.text = _item.quantity.ToString();
    }

    public void RemoveItem()
    {
        _item = null;
    }

    public void UseItem()
    {
        // Ignores the call when the slot is empty or the item's cooldown is still running.
        if (!_item || !_item.ReadyToUse()) return;
        _item.Use();
    }
}

/*
 * Collectible that spins about its own right axis. On the first trigger contact with a collider
 * tagged Player, it adds itemObject to the PlayerInventory on that collider's parents, then
 * removes itself after its sound, if any, has played.
 */
using UnityEngine;

public class Pickup : MonoBehaviour 
{
    private AudioSource _audioSource;
    private bool _picked;

    public GameObject itemObject;

	// Use this for initialization
	void Start () 
    {
        _audioSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        transform.RotateAround(transform.position, transform.right, Time.deltaTime * 90f);
	}

    void OnTriggerEnter(Collider collider)
    {
        if (_picked) return;

        if(collider.CompareTag("Player"))
        {
            // Set first so that later contacts during the sound delay give nothing more.
            _picked = true;
            GainItem(collider.GetComponentInParent<PlayerInventory>());

            if (_audioSource)
            {
                _audioSource.Play();
                Destroy(gameObject, _audioSource.clip.length);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    protected void GainItem(PlayerInventory inventory)
    {
        inventory.AddItem(itemObject);
    }
}

/*
 * Melee attack effects: plays the swing sound unless it is already playing and shakes the main
 * camera only when the parent PhotonView is this client's. It also spawns a slash effect that is
 * destroyed after half a second.
 */
using UnityEngine;

public class MeleeWeapon : MonoBehaviour
{

    public GameObject slashEffect;
    protected AudioSource _audioSource;

    void Start()
    {
        _audioSource = GetComponent<AudioSource>();
        _audioSource.pitch = 1.4f;
    }

    public void Attack()
    {
        PlayAttackSound();
        if (GetComponentInParent<PhotonView>().isMine)
        {
            Camera.main.GetComponent<CameraShake>().DoShake();
        }
        GameObject currentSlash = Instantiate(slashEffect, transform.position, Quaternion.Euler(90,180,90));

        Destroy(currentSlash, .5f);
    }


    public void PlayAttackSound()
    {
        if (_audioSource.isPlaying) return;

        _audioSource.Play();
    }

    void RandomVolume()
    {
        _audioSource.volume = Random.Range(0.5f, 1);
    }
}

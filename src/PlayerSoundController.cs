/*
 * Plays player sounds through one AudioSource fetched in Start, so each call replaces the shared
 * clip, with volume and pitch randomized on each play. Walk, run, walk-back and dead sounds are
 * skipped while anything is playing, while jump, landing and damage sounds interrupt whatever is
 * playing.
 */
using UnityEngine;

public class PlayerSoundController : PlayerNetwork {

    AudioSource _audioSource;
    public AudioClip walkSound;
    public AudioClip runSound;
    public AudioClip walkBackSound;   
    public AudioClip landingSound;
    public AudioClip jumpSound;
    public AudioClip lightSaberSound;
    public AudioClip takeDamageSound;
    public AudioClip deadSound;

    // Use this for initialization
    void Start () {
        _audioSource = GetComponent<AudioSource>();
    }
	
	// Because the lightsaber attack animation toward left and right are using the exact same animation clip
	// We need this if statement to make sure it will only trigger once  
    public void PlayLightSaberAttackSound()
    {       
        // The jump test checks only the assigned clip, not isPlaying, so after a jump no saber
        // sound plays until another method changes the clip.
        if ((_audioSource.isPlaying && _audioSource.clip == lightSaberSound) || _audioSource.clip == jumpSound)
        {
            return;
        }
        // Only volume varies here; pitch keeps whatever value the last other sound set.
        RandomVolume();
        _audioSource.clip = lightSaberSound;
        _audioSource.Play();
    }

    public void PlayWalkSound()
    {
        if (_audioSource.isPlaying)
        {
            return;
        }
        RandomVolume();
        RandomPitch();
        _audioSource.clip = walkSound;
        _audioSource.Play();
    }

    public void PlayRunSound()
    {
        if (_audioSource.isPlaying)
        {
            return;
        }
        RandomVolume();
        RandomPitch();
        _audioSource.clip = runSound;
        _audioSource.Play();
    }

    public void PlayWalkBackSound()
    {
        if (_audioSource.isPlaying)
        {
            return;
        }
        RandomVolume();
        RandomPitch();
        _audioSource.clip = walkBackSound;
        _audioSource.Play();
    }

    public void PlayJumpSound()
    {
        RandomVolume();
        RandomPitch();
        _audioSource.clip = jumpSound;
        _audioSource.Play();
    }

    public void PlayLandingSound()
    {
        RandomVolume();
        RandomPitch();
        _audioSource.clip = landingSound;
        _audioSource.Play();
    }

    public void PlayTakeDamageSound()
    {
        RandomVolume();
        RandomPitch();
        _audioSource.clip = takeDamageSound;
        _audioSource.Play();
    }

    public void PlayDeadSound()
    {
        if (_audioSource.isPlaying)
        {
            return;
        }
        RandomVolume();
        RandomPitch();
        _audioSource.clip = deadSound;
        _audioSource.Play();
    }

    void RandomVolume()
    {
        // Volume is picked between 0.1 and 0.4 of full level, anew on each play.
        _audioSource.volume = Random.Range(0.1f, 0.4f);
    }

    void RandomPitch()
    {
        // Pitch spans 0.8 to 1.1, so clips play up to 20 percent slower or 10 percent faster.
        _audioSource.pitch = Random.Range(0.8f, 1.1f);
    }
}

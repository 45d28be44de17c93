/*
 * Moves a networked player from touch and cross-platform input and mirrors that motion on other
 * clients through Photon. On the owning client, Update reads the axes, turns and translates the
 * transform, sends animation RPCs to all clients and plays sounds locally. OnPhotonSerializeView
 * streams position and rotation, and on remote copies the Alive coroutine eases the transform
 * toward the last received values.
 */
using System.Collections;
using System.Collections.Generic;
using CnControls;
using UnityEngine;
using Photon;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerMovementController : PlayerNetwork {

    public bool grounded = false;
    private Vector3 position;
    private Quaternion rotation;
    public float speed = 5f;
    bool isAlive = true;
    float lerpSmoothing = 10f;
    bool _canPlayLandingSound = true;
    // Use this for initialization
    void Start() {

        // Remote copies seed the targets with their current pose, so the coroutine holds still
        // until the first stream packet arrives.
        if (!photonView.isMine)
        {
            position = transform.position;
            rotation = transform.rotation;
            StartCoroutine("Alive");
        }

    }

    // Update is called once per frame
    void Update() {
        if (!photonView.isMine)
        {
            return;
        }
        InputHandle();       
    }


    void InputHandle()
    {
        // While defending, all movement, jump and sound handling is skipped for the frame, so no
        // animation RPCs are sent.
        if (playerController.isDefending)
        {
            return;
        }
        //For Input handling in mobile controller, we are using CnControls
        // Grounded is inferred from a vertical velocity of exactly zero, so it is cleared by a jump
        // and by a fall.
        grounded = this.GetComponent<Rigidbody>().velocity.y == 0;
        float x = CnInputManager.GetAxis("Horizontal");
        float y = CnInputManager.GetAxis("Vertical");

        // This check keeps LookRotation from getting a zero vector; direction is not normalized,
        // so input such as (1, 1) moves about 1.41 times speed.
        if (x != 0 || y != 0)
        {

            Vector3 direction = new Vector3(x, 0, y);

            transform.rotation = Quaternion.LookRotation(direction);
            transform.Translate(direction * speed * Time.deltaTime, Space.World);
            photonView.RPC("RunAnimation", PhotonTargets.All);
            playerSoundController.PlayRunSound();
            
        }

        else
        {
            photonView.RPC("ResetMovementsAnimation", PhotonTargets.All);
        }

        if (CrossPlatformInputManager.GetButtonDown("Fire4"))
        {
            photonView.RPC("RollAnimation", PhotonTargets.All);
        }

        if (CrossPlatformInputManager.GetButtonDown("Jump") && grounded)
        {
            // Adds 4 units per second upward; clearing grounded at once stops the landing check
            // below from firing in this same frame.
            this.GetComponent<Rigidbody>().velocity += (4 * Vector3.up);
            grounded = false;
            photonView.RPC("JumpAnimation", PhotonTargets.All);
            playerSoundController.PlayJumpSound();
            _canPlayLandingSound = true;
        }

        // Arming on jump and clearing after playing makes the landing sound play once, on the
        // first grounded frame; the flag starts true, so it also plays on the first grounded frame
        // after spawning.
        if (_canPlayLandingSound && grounded)
        {
            playerSoundController.PlayLandingSound();
            _canPlayLandingSound = false;
        }
       
    }

    [PunRPC]
    public void RunAnimation()
    {
        playerAnimator.SetBool("Run", true);    
    }

    [PunRPC]
    public void WalkBackAnimation()
    {
        playerAnimator.SetBool("WalkBack", true);
    }

    [PunRPC]
    public void RollAnimation()
    {
        playerAnimator.SetTrigger("Roll");
    }

    [PunRPC]
    public void ResetMovementsAnimation()
    {
        playerAnimator.SetBool("Run", false);
        playerAnimator.SetBool("WalkBack", false);
    }

    [PunRPC]
    public void DeadAnimation()
    {
        playerAnimator.SetBool("Dead", true);
        playerSoundController.PlayDeadSound();
    }

    [PunRPC]
    public void TakeDamageAnimation()
    {
        playerAnimator.SetTrigger("TakeDamage");
    }

    [PunRPC]
    public void JumpAnimation()
    {
        playerAnimator.SetTrigger("Jump");
    }

    [PunRPC]
    public void ReloadAnimation()
    {
        playerAnimator.SetTrigger("Reload");
    }
    /// <summary>
    /// Reads must follow the write order, position then rotation, or the casts below fail.
    /// </summary>
    private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(transform.position);
            stream.SendNext(transform.rotation);
        }

        else
        {
            position = (Vector3)stream.ReceiveNext();
            rotation = (Quaternion)stream.ReceiveNext();
        }
    }
    IEnumerator Alive()
    {
        while (isAlive)
        {
            // Each frame covers deltaTime times 10 of the remaining gap, so a 0.016 s frame closes
            // 16 percent, which eases motion instead of snapping.
            transform.position = Vector3.Lerp(transform.position, position, Time.deltaTime * lerpSmoothing);
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * lerpSmoothing);
            yield return null;
        }
    }
}

using UnityEngine;
using UnityStandardAssets.Utility;

public class PlayerController : PlayerNetwork
{
	public bool isAttacking;
	public bool isDefending;
	public bool isDead;

	void Start()
	{
		// Only the local player's object drives the camera and the stored player reference.
		if (photonView.isMine) 
		{
			//Make the camera follow this player
			Camera.main.GetComponent<SmoothFollow> ().target = transform;
			//Giving the reference
			GameController.controller.PlayerLastReference = gameObject;
		}
	}

	//Keep the camera following this player
	void Update()
	{
		if (photonView.isMine)
		{
			Camera.main.GetComponent<SmoothFollow> ().target = transform;
			//Giving the reference
			GameController.controller.PlayerLastReference = gameObject;
		}
	}

	void OnDestroy()
	{
		// A destroyed player counts as dead.
		isDead = true;
	}
	//Spike attack
	void OnParticleCollision(GameObject other)
	{
		//The getcomponentinparent is needed so when the spike kills a player it gives the kill score to the player who placed the spike
		PhotonPlayer spikeOwner = other.GetComponentInParent<PlayerThatInstantiate>().playerThatInstantiate;
		//Every client sees the collision, only the client of the player who placed the spike deals it
		if (spikeOwner == PhotonNetwork.player)
			photonView.RPC ("TakeDamage", PhotonTargets.All,50, spikeOwner);
	}

	//Send info (bool) ´s to other players
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		// Write and read order must match: isAttacking, isDefending, isDead. Changing one side
		// alone shifts every value.
		if (stream.isWriting) 
		{
			stream.SendNext (isAttacking);
			stream.SendNext (isDefending);
			stream.SendNext (isDead);
		}else
		{
			isAttacking	= (bool)stream.ReceiveNext();
			isDefending = (bool)stream.ReceiveNext();
			isDead = (bool)stream.ReceiveNext();
		}
	}
}

/*
 * Drives a networked player's melee, ranged and defense actions through Photon RPCs. Only the
 * owning client reads input and sends the RPCs, while every copy runs VerifyAttackType so the
 * weapon visible on each screen follows the synced _meleeAttack flag. A coroutine clears the
 * attack animator flags on all clients every 0.3 seconds, so holding Fire1 keeps re-sending Attack
 * to sustain the combo. The last RPCs spawn grenades, TNT or a rotating protector from Resources
 * prefabs.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using System.Collections;

public class PlayerAttackController : PlayerNetwork
{
	public Transform _gunEnd;
	public Transform _grenadeSpawn;

	public GameObject meleeWeapon;
	public GameObject grenade;
	public GameObject weaponHolder;

	private LineRenderer _sight;

	private AnimatorStateInfo state;

	public float grenadeUpForce = 300f;
	public float grenadeForwardForce = 300f;

	/// <summary>
	/// True selects the melee weapon; false selects the ranged weapon under weaponHolder.
	/// </summary>
	private bool _meleeAttack = true;

	void Start()
	{
		_sight = GetComponent<LineRenderer> ();
		StartCoroutine (resetAttack ());
	}

	void Update()
	{
		// A dead player neither updates weapon visibility nor reads input.
		if (playerController.isDead)
			return;

		VerifyAttackType ();

		if (!photonView.isMine)
			return;

		InputHandle ();
	}
	// ATTACK RESET
	IEnumerator resetAttack()
	{
		
		// The loop runs on every copy of the player, not only the owner's, and stops sending
		// resets once the player is dead.
		while (!playerController.isDead) 
		{
			photonView.RPC ("ResetAttack", PhotonTargets.All);
			yield return new WaitForSeconds(0.3F);
		}
	}
	//Method to control the player inputs
	void InputHandle()
	{
		// Weapon toggles and defense changes use AllBuffered, so clients that join later replay
		// them and end up in the same state. Attack uses All and is sent on every frame that Fire1
		// is held.
		if (CrossPlatformInputManager.GetButtonDown("Fire3"))
			photonView.RPC ("WeaponHandle", PhotonTargets.AllBuffered);

		if (CrossPlatformInputManager.GetButton("Fire1")) 
			AttackHandle ();

		if (CrossPlatformInputManager.GetButtonDown("Fire2"))
			photonView.RPC ("EnableDefense", PhotonTargets.AllBuffered);

		if (CrossPlatformInputManager.GetButtonUp("Fire2"))
			photonView.RPC ("DisableDefense", PhotonTargets.AllBuffered);
	}

	[PunRPC]
	void ResetAttack()
	{
		playerAnimator.SetBool ("Attack2", false);
		playerAnimator.SetBool ("Attack", false);

		playerController.isAttacking = false;
	}

	[PunRPC]
	void EnableDefense()
	{
		// Raising the shield forces melee mode, so the ranged weapon is hidden while defending.
		_meleeAttack = true;

		playerAnimator.SetBool ("Melee", _meleeAttack);
		playerAnimator.SetBool ("Defense", true);

		playerController.isDefending = true;
	}

	[PunRPC]
	void DisableDefense()
	{
		_meleeAttack = true;

		playerAnimator.SetBool ("Defense", false);

		playerController.isDefending = false;
	}

	[PunRPC]
	void WeaponHandle()
	{
		//Can't change weapons while defending
		if (playerController.isDefending)
			return;

		if (_meleeAttack)
		_meleeAttack = false;
		else
			_meleeAttack = true;

		playerAnimator.SetBool ("Melee", _meleeAttack);
	}
	//Method to execute the attack action
	void AttackHandle()
	{
		//Can't attack while defending
		if (!playerMovementController.grounded || playerController.isDefending)
			return;

		// Ranged attacks go through Fire, which sends its RPC through the weaponHolder's own
		// PhotonView instead of this one.
		if (_meleeAttack)
			photonView.RPC ("Attack", PhotonTargets.All);
		else
			Fire ();
	}

	void VerifyAttackType()
	{
		// This runs every frame, so weaponHolder and meleeWeapon are never shown at the same time.
		if (!_meleeAttack) 
		{
			EnableDisableWeapon (true);
			meleeWeapon.gameObject.SetActive (false);

		} else 
		{
			EnableDisableWeapon (false);
			meleeWeapon.gameObject.SetActive (true);
		}
	}
	void CreateLaserSight()
	{
		if (!_sight)
			return;

		EnableDisableWeapon (true);
		_sight.enabled = true;

		Vector3 rayOrigin = _gunEnd.position;

		_sight.SetPosition (0, _gunEnd.position);

		RaycastHit hit;
		// The sight line ends at the first hit within 50 units, or at the full 50-unit point
		// straight ahead of the gun end if nothing is hit.
		if (Physics.Raycast (rayOrigin, _gunEnd.forward, out hit, 50.0f)) {
			_sight.SetPosition (1, hit.point);
		} else
			_sight.SetPosition (1, _gunEnd.position + _gunEnd.forward * 50.0f);
	}

	void DisableLaserSight()
	{
		EnableDisableWeapon (false);
		if (_sight)
			_sight.enabled = false;
	}

	void EnableDisableWeapon(bool value)
	{
		weaponHolder.SetActive (value);
	}

	void Fire()
	{
		//Sync weapon between the players
		PhotonView.Get(weaponHolder).RPC("LaunchProjectile", PhotonTargets.All);
	}


	[PunRPC]
	void Attack()
	{
		playerController.isAttacking = true;

		// Layer 0 is read before any bool changes, so both the combo choice and the hit check
		// below use the state from before this call. MeleeWeapon.Attack runs only when none of the
		// four attack states is playing, so holding Fire1 during an attack animation does not call
		// it again.
		state = playerAnimator.GetCurrentAnimatorStateInfo (0);

		//If the first attack is playing we switch to the second attack animation
		if (state.IsName ("Player_idle_attack_1")||state.IsName ("Player_run_attack_1"))
		{
			playerAnimator.SetBool ("Attack2", true);
			playerAnimator.SetBool ("Attack", false);
		}else
		{
			// When no first-stage attack is playing, including while a second-stage one plays, the
			// combo restarts at the first animation.
			playerAnimator.SetBool ("Attack", true);
			playerAnimator.SetBool ("Attack2", false);
		}

		//just to check if cooldown on both animations has ended
		if (state.IsName ("Player_idle_attack_1") || state.IsName ("Player_run_attack_1") || state.IsName ("Player_idle_attack_2") || state.IsName ("Player_run_attack_2"))
		{

		}else
		{
               // Attack
			meleeWeapon.GetComponent<MeleeWeapon> ().Attack ();
		}
	}
	//################### MAGICALS ########################

	[PunRPC]
	public void LaunchGrenade()
	{
		//Instantiate grenade
		GameObject cloneGrenade = (GameObject)Instantiate (Resources.Load ("Grenade"), _grenadeSpawn.position, grenade.transform.rotation);

		//Give who launch the grenade
		cloneGrenade.GetComponent<GrenadeController> ().owner = photonView.owner;

		//Add grenade physics
		cloneGrenade.GetComponent<Rigidbody>().AddForce(_grenadeSpawn.transform.forward * grenadeForwardForce);
		// Both forces are applied together, so with both at 300 the grenade leaves diagonally, up
		// and forward from the spawn point.
		cloneGrenade.GetComponent<Rigidbody>().AddForce(_grenadeSpawn.transform.up * grenadeUpForce);
	}

	/// <summary>
	/// TNT spawns at the spawn point with no rotation and no applied force, unlike LaunchGrenade.
	/// </summary>
	[PunRPC]
	public void LaunchTnt()
	{
		//Instanciate the new grenade
		GameObject cloneGrenade = (GameObject)Instantiate (Resources.Load ("TNT"), _grenadeSpawn.position, Quaternion.identity);

		//Give who launch the grenade
		cloneGrenade.GetComponent<GrenadeController> ().owner = photonView.owner;
	}

	/// <summary>
	/// Each client spawns its own protector at this player's current position, and on every copy
	/// its hits credit this player's GameObject.
	/// </summary>
	[PunRPC]
	public void Protection()
	{
		//Create protector
		GameObject protector = (GameObject)Instantiate(Resources.Load ("Protection"), transform.position, Quaternion.identity);

		//Rotate the protector
		protector.GetComponent<RotateAround> ().centerElement = transform; //the protection spins around the player

		//Search for all protección´s childrens and give them to the one who takes the magical
		foreach (DamageDealer dm in protector.GetComponentsInChildren<DamageDealer>())
			dm.playerThatHoldTheWeapon = gameObject;

		//Destroy it after 6 secs
		Destroy (protector, 6.0f);
	}

	//#################################################
}

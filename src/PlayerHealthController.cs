using UnityEngine;

public class PlayerHealthController : PlayerNetwork 
{
	//My max health
	public const int maxHealth = 100;
	//Score when kill someone
	public static int SCORE_POINTS_ON_KILL = 1;

	//If the players dies , then destroy it ?
	public bool destroyOnDeath;

	//My current health
	public int currentHealth = maxHealth;

	//My healthbar
	public Billboard healthBar;
	//The gameobject that spawn when we take damage while defending
	public GameObject defenseEffect;
	//The player that last hurt us
	private PhotonPlayer _myKiller = null;
	/// <summary>
	/// Keeps the kill score from being awarded more than once.
	/// </summary>
	private bool _alreadyAddScore = false;
	void Start()
	{
		//Initiaze my popuptextcontroller
		PopUpTextController.Initialize ();
	}

	//Handle when we need to respawn or change animation and effects when we receive damage
	void Update ()
	{
		OnChangeHealth ();

		// At 0 or below the player is marked dead. Only with destroyOnDeath is the object removed,
		// after the death sound's length so the animation and sound can play.
		if (currentHealth <= 0) 
		{
			//Stop movement
			playerController.isDead = true;

			if (destroyOnDeath) 
			{
				//Start the dead animation
				playerMovementController.DeadAnimation ();
				//Play the dead sound
				playerSoundController.PlayDeadSound ();
				//Disable the movement
				playerMovementController.enabled = false;
				//Destroy after animate
				Destroy (gameObject,playerSoundController.deadSound.length);
			}
		}
	}

	void OnDestroy()
	{
		// Only the owning client resets its score to 0 and awards SCORE_POINTS_ON_KILL to the last
		// player who hurt it.
		if (photonView.isMine)
		{
			PhotonNetwork.player.SetScore (0);
			if (_alreadyAddScore || _myKiller == null)
				return;

			_alreadyAddScore = true;
			_myKiller.AddScore (SCORE_POINTS_ON_KILL);
		}
	}

	//######## PUNRPC METHODS ############
	//TakeDamage receive the damage amount and the person who hurt you
	[PunRPC]
	public void TakeDamage(int amount,PhotonPlayer playerThatHurtYou)
	{
		//If player is defending we reduce the amount of damage
		if (playerController.isDefending) 
		{
			// Defending takes 10 off, so a 50 hit becomes 40. A hit of 10 or less then shows
			// Block.
			amount -= 10;
			ActivateDefenseEffect ();
		}


		// The attacker is recorded before the health check, so it is also set on hits after health
		// reached 0.
		_myKiller = playerThatHurtYou;
		//We pass the player that hurt you so we can chek if we need to give kill score or not
		if (currentHealth > 0) 
		{
			//Reduce Health
			currentHealth -= amount;
			//Start TakeDamage Animation
			playerMovementController.TakeDamageAnimation ();
			//Play sounds
			playerSoundController.PlayTakeDamageSound ();
		}
		//If we are in survival mode we resuply the life
		if (currentHealth <= 0 && !destroyOnDeath)
			currentHealth = maxHealth;


		//Popup out the damage
		if (photonView.isMine) 
		{
			// The damage popup appears only on the owner's client.
			if (amount <= 0)
				PopUpTextController.CreateFloatingText ("Block", Color.blue, transform);
			else
				PopUpTextController.CreateFloatingText ("-" + amount.ToString (), Color.red, transform);

		}

	}
	//TakeDamageFromEnemy receive the damage amount
	[PunRPC]
	public void TakeDamageFromEnemy(int amount)
	{
		//If player is defending we reduce the amount of damage
		if (playerController.isDefending) 
		{
			amount -= 10;
			ActivateDefenseEffect ();
		}


		// Enemy damage clears the killer, so a death to an enemy awards no kill score.
		_myKiller = null;
		if (currentHealth > 0) 
		{
			//Reduce Health
			currentHealth -= amount;
			//Start TakeDamage Animation
			playerMovementController.TakeDamageAnimation ();
			//Play sounds
			playerSoundController.PlayTakeDamageSound ();
		}

		//If we are in survival mode we resuply the life
		if (currentHealth <= 0 && !destroyOnDeath)
			currentHealth = maxHealth;

		//Popup out the damage
		if (photonView.isMine) 
		{
			if (amount <= 0)
				PopUpTextController.CreateFloatingText ("Block", Color.blue, transform);
			else
				PopUpTextController.CreateFloatingText ("-" + amount.ToString (), Color.red, transform);

		}
	}
	//ReceiveLife is used by the life pickup
	[PunRPC]
	public void ReceiveLife(int amount)
	{
		//I verify that if I don´t receive more life than my max health
		if (currentHealth + amount > maxHealth) 
		{
			// Health is capped at maxHealth. At 90, receiving 20 gives 100. At full health nothing
			// changes.
			if (currentHealth < maxHealth)
				currentHealth = maxHealth;
			else if (currentHealth >= maxHealth)
				return;

		}else
			currentHealth += amount;
	}
	//#########################################3
	void OnChangeHealth()
	{
		healthBar.currentHealth = currentHealth;
	}

	/// <summary>
	/// The shield flashes for 0.1 seconds. DeactivateDefenseEffect is invoked by name, so renaming
	/// it breaks the call.
	/// </summary>
	public void ActivateDefenseEffect()
	{
		//Activate the shield effect that show to other players and the player itself
		defenseEffect.SetActive (true);
		//Invoke to deactivate it later
		Invoke ("DeactivateDefenseEffect", 0.1f);
	}
	private void DeactivateDefenseEffect()
	{
		defenseEffect.SetActive (false);
	}
}

/*
 * Gives other player scripts cached access to components on the same GameObject: Animation,
 * Animator and five player controllers. Each property looks its component up with GetComponent
 * whenever its backing field is null, and otherwise returns the stored reference. Start fills the
 * same fields eagerly and logs an error for each component that is absent.
 */
using UnityEngine;

public class PlayerNetwork : Photon.MonoBehaviour{
	private Animation _animation;
	public Animation playerAnimation
	{
		get{
			// Unity's overloaded null check also treats a destroyed component as null, so the
			// property looks it up again. If the component is absent, every access repeats the
			// search and returns null.
			if(_animation == null)
			{
				_animation = GetComponent<Animation>();
			}
			return _animation;
		}
	}
	private Animator _animator;
	public Animator playerAnimator
	{
		get{
			if(_animator == null)
			{
				_animator = GetComponent<Animator>();
			}
			return _animator;
		}
	}
	private PlayerAttackController _playerAttackController;
	public PlayerAttackController playerAttackController
	{
		get{
			if(_playerAttackController == null)
			{
				_playerAttackController = GetComponent<PlayerAttackController>();
			}
			return _playerAttackController;
		}
	}
	private PlayerMovementController _playerMovementController;
	public PlayerMovementController playerMovementController
	{
		get{
			if(_playerMovementController == null)
			{
				_playerMovementController = GetComponent<PlayerMovementController>();
			}
			return _playerMovementController;
		}
	}
	private PlayerHealthController _playerHealthController;
	public PlayerHealthController playerHealthController
	{
		get{
			if(_playerHealthController == null)
			{
				_playerHealthController = GetComponent<PlayerHealthController>();
			}
			return _playerHealthController;
		}
	}
	private PlayerController _playerController;
	public PlayerController playerController
	{
		get{
			if(_playerController == null)
			{
				_playerController = GetComponent<PlayerController>();
			}
			return _playerController;
		}
	}
	private PlayerSoundController _playerSoundController;
	public PlayerSoundController playerSoundController
	{
		get{
			if(_playerSoundController == null)
			{
				_playerSoundController = GetComponent<PlayerSoundController>();
			}
			return _playerSoundController;
		}
	}
	/// <summary>
	/// Start only logs missing components and does not disable the object or throw, so scripts
	/// reading the properties must still handle null.
	/// </summary>
	void Start () {
		//Handle all null component
		if(GetComponent<Animation>() == null)
		{
			Debug.LogError("Get Animation error");
		}
		else
		{
			// The field is set only after a successful lookup, so a missing component leaves it
			// null and the matching property keeps retrying.
			_animation = GetComponent<Animation>();
		}
		if(GetComponent<Animator>() == null)
		{
			Debug.LogError("Get Animator error");
		}
		else
		{
			_animator = GetComponent<Animator>();
		}
		if(GetComponent<PlayerController>() == null)
		{
			Debug.LogError("Get Player Controller error");
		}
		else
		{
			_playerController = GetComponent<PlayerController>();
		}
		if(GetComponent<PlayerAttackController>() == null)
		{
			Debug.LogError("Get PlayerAttackController error");
		}
		else
		{
			_playerAttackController = GetComponent<PlayerAttackController>();
		}
		if(GetComponent<PlayerMovementController>() == null)
		{
			Debug.LogError("Get PlayerMovementController error");
		}
		else
		{
			_playerMovementController = GetComponent<PlayerMovementController>();
		}
		if(GetComponent<PlayerHealthController>() == null)
		{
			Debug.LogError("Get PlayerHealthController error");
		}
		else
		{
			_playerHealthController = GetComponent<PlayerHealthController>();
		}
		if(GetComponent<PlayerSoundController>() == null)
		{
			Debug.LogError("Get PlayerSoundController error");
		}
		else
		{
			// Each check is independent, so one missing component does not stop the remaining
			// fields from being filled.
			_playerSoundController = GetComponent<PlayerSoundController>();
		}

	}
}

using UnityEngine;

/// <summary>
/// Stopping distance is set to 0 so the agent keeps advancing until the target is in reach of the
/// sphere cast.
/// </summary>
[CreateAssetMenu (menuName = "PluggableAI/Actions/Attack")]
public class AttackAction : Action
{
	public override void Act(StateController controller)
	{
		Attack (controller);
	}

	void Attack(StateController controller)
	{
		controller.navMeshAgent.stoppingDistance = 0;

		//Debug the ray end point
		Debug.DrawRay(controller.eyes.position,controller.eyes.forward.normalized * controller.enemyStats.attackRange,Color.red);

		// An attack happens only when the sphere cast hits a Player-tagged collider within
		// attackRange and attackRate seconds have passed on the countdown.
		RaycastHit hit;
		//Verify if ray hit something ,the ray hit something if there´s any collider with the tag Player
		if (Physics.SphereCast(controller.eyes.position,controller.enemyStats.lookSphereCastRadius, controller.eyes.forward,out hit,controller.enemyStats.attackRange)
			&& hit.collider.CompareTag("Player"))
		{
			//Stop the enemy movement because we reach our destination

			controller.navMeshAgent.isStopped = true;
			//Verify if enough time has passed to enable the attack
			if (controller.CheckIfCountDownElapsed(controller.enemyStats.attackRate))
				controller.enemy.Attack ();
				
		}
			
	}



}

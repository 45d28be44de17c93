using UnityEngine;

//This is the action script for the AI to chase player Target

[CreateAssetMenu(menuName = "PluggableAI/Actions/Chase")]
public class ChaseAction : Action {
    public override void Act(StateController controller)
    {
        Chase(controller);
    }

    void Chase(StateController controller)
    {
        // Stopping distance is zeroed even without a target, so the agent drives right onto the
        // target's position.
        controller.navMeshAgent.stoppingDistance = 0;
        if (controller.chaseTarget != null)
        {
            // The destination is refreshed on every Act call, so the path follows a moving target.
            controller.navMeshAgent.destination = controller.chaseTarget.position;
            controller.navMeshAgent.isStopped = false;
        }
    }
}

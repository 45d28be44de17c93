using UnityEngine;

//This decision class will make the enemy aware if there is a player Target AI should take care of
[CreateAssetMenu (menuName = "PluggableAI/Decisions/ActiveState")]
public class ActiveStateDecision : Decision {

    public override bool Decide(StateController controller)
    {
        // With no target this is false; otherwise it is true only while the target's own
        // GameObject is active.
        if (controller.chaseTarget != null)
        {
            return controller.chaseTarget.gameObject.activeSelf;
        }
        return false;
    }  
}

using UnityEngine;

//This abstract class is univerise for every action

public abstract class Action : ScriptableObject {

    /// <summary>
    /// One action asset may serve many enemies, so per-enemy state belongs on the controller.
    /// </summary>
    public abstract void Act(StateController controller);
}

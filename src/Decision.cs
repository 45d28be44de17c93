using UnityEngine;

//This decision abstract class is univerise for every decision made by AI
public abstract class Decision : ScriptableObject {

    /// <summary>
    /// Decision assets are shared between enemies, so the answer should depend only on the
    /// controller.
    /// </summary>
    public abstract bool Decide(StateController controller);

}

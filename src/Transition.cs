/// <summary>
/// Where a state goes when its decision is true, and when it is false.
/// </summary>
[System.Serializable]
public class Transition
{
    public Decision decision;
    public State trueState;
    public State falseState;
}

using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;

/// <summary>
/// Runs an enemy's pluggable AI: finds its target and runs the current state each frame.
/// </summary>
public class StateController : MonoBehaviour
{
    public State currentState;
    public EnemyStats enemyStats;
    public Transform eyes;
    public List<Transform> wayPointList = new List<Transform>();

    [HideInInspector] public NavMeshAgent navMeshAgent;
    [HideInInspector] public Enemy enemy;
    [HideInInspector] public Transform chaseTarget;

    private float _stateTimeElapsed;

    void Awake()
    {
        navMeshAgent = GetComponent<NavMeshAgent>();
        enemy = GetComponent<Enemy>();
    }

    void Update()
    {
        if (chaseTarget == null || !chaseTarget.gameObject.activeSelf)
            LookForTarget();

        currentState.UpdateState(this);
    }

    // The nearest active player within lookRange, or none.
    private void LookForTarget()
    {
        chaseTarget = null;
        float nearest = enemyStats.lookRange;

        foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player"))
        {
            float distance = Vector3.Distance(transform.position, player.transform.position);
            if (distance <= nearest)
            {
                nearest = distance;
                chaseTarget = player.transform;
            }
        }
    }

    public void TransitionToState(State nextState)
    {
        if (nextState == currentState) return;

        currentState = nextState;
        _stateTimeElapsed = 0;
    }

    /// <summary>
    /// True once each time duration seconds have passed in the calls to it, then it counts again.
    /// </summary>
    public bool CheckIfCountDownElapsed(float duration)
    {
        _stateTimeElapsed += Time.deltaTime;
        if (_stateTimeElapsed < duration) return false;

        _stateTimeElapsed = 0;
        return true;
    }
}

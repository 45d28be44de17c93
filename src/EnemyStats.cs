/*
 * Tunable enemy numbers, kept as a ScriptableObject asset made from the PluggableAI menu, each a
 * public field with a default.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "PluggableAI/EnemyStats")]
public class EnemyStats : ScriptableObject {

    public float moveSpeed = 1f;
    public float lookRange = 40f;
    public float lookSphereCastRadius = 1f;
    public float attackRange = 1f;
    public float attackRate = 1f;
    public float attackForce = 15f;
    public int attackDamage = 50;
    public float searchDuration = 4f;
    public float searchingTurnSpeed = 120f;
}

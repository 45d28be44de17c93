/*
 * Records which SimpleObjectPool created this instance.
 */
using UnityEngine;

public class PooledObject : MonoBehaviour
{
    public SimpleObjectPool pool;
}

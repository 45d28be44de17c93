/*
 * Orbits around centerElement about world up at angle degrees per second.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour {

    public Transform centerElement;
    public float angle;

    private void Update()
    {
        transform.RotateAround(centerElement.position, Vector3.up, angle * Time.deltaTime);
    }
}

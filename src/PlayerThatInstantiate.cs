/*
 * Holds a PhotonPlayer reference on an object, hidden from the Inspector.
 */
using UnityEngine;

public class PlayerThatInstantiate : MonoBehaviour {
    [HideInInspector]
    public PhotonPlayer playerThatInstantiate;
}

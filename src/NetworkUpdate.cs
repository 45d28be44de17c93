/*
 * Synchronizes an object's position and rotation over Photon: the owner sends its transform on
 * each serialization, while remote copies store the received values and ease toward them every
 * frame.
 */
using UnityEngine;
using System.Collections;

public class NetworkUpdate : Photon.MonoBehaviour 
{
	private Vector3 position;
	private Quaternion rotation;
	private bool isAlive = true;
	private float lerpSmoothing = 10f;
	// Use this for initialization
	void Start () {
		if(!photonView.isMine)
		{
			position = transform.position;
			rotation = transform.rotation;
			StartCoroutine("Alive");
		}
	}
	
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info){
		if(stream.isWriting){
			stream.SendNext(transform.position);
			stream.SendNext(transform.rotation);
		}
		else{
			this.position = (Vector3) stream.ReceiveNext ();
			this.rotation = (Quaternion) stream.ReceiveNext ();
		}
	}
	IEnumerator Alive()
	{
		while(isAlive)
		{
			// At 60 fps deltaTime is about 0.0167, so the factor is about 0.17 and each frame
			// closes roughly a sixth of the remaining gap.
			transform.position = Vector3.Lerp(transform.position, this.position, Time.deltaTime * lerpSmoothing);
			transform.rotation = Quaternion.Lerp(transform.rotation, this.rotation, Time.deltaTime * lerpSmoothing);
			yield return null;
		}
	}
}

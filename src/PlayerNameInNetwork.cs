using UnityEngine;

public class PlayerNameInNetwork : MonoBehaviour {
	public PhotonView photonView;

	// Update is called once per frame
	void Update () {
		// Reread every frame, so a nickname change by the owner shows here.
		GetComponent<Billboard> ().playerName = photonView.owner.NickName;
	}
}

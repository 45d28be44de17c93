/*
 * Runs the room list screen. Start connects to Photon with the VERSION string. Joining the lobby
 * sets the Photon player name, enables play-now and schedules the first list refresh. UI buttons
 * route through ButtonEvents by string, and every event except Exit is ignored until the client is
 * in the lobby. Any successful room join, whether picked, random or created, loads scene2 through
 * PhotonNetwork.LoadLevel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class RoomManager : MonoBehaviour
{
	public InputField roomName;
	public InputField maxCount;

	/// <summary>
	/// This is passed to ConnectUsingSettings as the game version, and Photon keeps clients with
	/// different values out of each other's rooms.
	/// </summary>
	public string VERSION = "v1.1";

	public GameObject roomPrefab;

	/// <summary>
	/// Holds the row objects made by the last refresh, so the next refresh can destroy them before
	/// building new ones.
	/// </summary>
	private List<GameObject> roomPrefabs = new List<GameObject>();

	public Button createRoomButton;
	public Button playNowButton;
	public GameObject loadImage;


	void Awake()
	{

	}
	void Start()
	{
		try
		{
			PhotonNetwork.ConnectUsingSettings(VERSION);

		}catch(System.Exception ex)
		{
			Debug.Log (ex.Message);
		}

	}
	void Update()
	{
		if (roomName)
		{
			if (roomName.text.Trim() == string.Empty)
				createRoomButton.interactable = false;
			else
				createRoomButton.interactable = true;
		}

	}

	//BUTTON EVENTS
	public void ButtonEvents(string EVENT)
	{
		switch (EVENT) {
		case "CreateRoom":
			if (PhotonNetwork.insideLobby) 
			{
				CreateRoom ();
			}
			break;

		case "RefreshRooms":
			if (PhotonNetwork.insideLobby) 
			{
				RefreshRoomList ();

			}
			break;

		case "JoinRandomRoom":
			if (PhotonNetwork.insideLobby) 
			{
				JoinRandomRoom ();
			}
			break;
		case "Exit":
			Exit ();
			break;
		}
	}

	private void RefreshRoomList()
	{
		//############ DELETE ROOMS BEFORE REFRESH THEM
		if (roomPrefabs.Count > 0)
		{
			for (int i = 0; i < roomPrefabs.Count; i++)
				Destroy (roomPrefabs[i]);

			roomPrefabs.Clear ();
		}
		//############ DELETE ROOMS BEFORE REFRESH THEM
		for (int i = 0; i < PhotonNetwork.GetRoomList().Length; i++)
		{
			GameObject go = Instantiate(roomPrefab);
			go.transform.SetParent(roomPrefab.transform.parent);
			go.GetComponent<RectTransform>().localScale = roomPrefab.GetComponent<RectTransform>().localScale;
			// Each row sits 50 units below the template per index: the third room (i = 2) is 100
			// units lower.
			go.GetComponent<RectTransform>().localPosition = new Vector3(roomPrefab.GetComponent<RectTransform>().localPosition.x,roomPrefab.GetComponent<RectTransform>().localPosition.y - (i * 50),roomPrefab.GetComponent<RectTransform>().localPosition.z);
			go.GetComponent<RoomInfoButton>().roomName.text = PhotonNetwork.GetRoomList()[i].Name;
			go.GetComponent<RoomInfoButton>().numberOfPlayers.text = PhotonNetwork.GetRoomList()[i].PlayerCount + "/" + PhotonNetwork.GetRoomList()[i].MaxPlayers;

			// The listener reads the row's label at click time, so it joins the room whose name
			// that row shows.
			go.GetComponent<RoomInfoButton>().joinButton.onClick.AddListener(delegate { JoinRoom(go.GetComponent<RoomInfoButton>().roomName.text); });

			go.SetActive(true);
			roomPrefabs.Add(go);
		}
	}

	private void JoinRoom(string roomName)
	{
		if (IsRoomAvailable (roomName))
			PhotonNetwork.JoinRoom (roomName);
		else
			Debug.Log ("Choose other room");
	}
	private bool IsRoomAvailable(string roomName)
	{
		bool isAvailable = false;

		foreach (RoomInfo r in PhotonNetwork.GetRoomList())
		{
			// A room counts as joinable only if its name matches and it is not full; a room at
			// 10/10 gives false.
			if (roomName == r.Name && r.PlayerCount < r.MaxPlayers)
			{

				isAvailable = true;
				break;
			}else
			{
				isAvailable = false;
			}
		}

		return isAvailable;
	}

	private void JoinRandomRoom()
	{
		// With rooms listed, Photon picks one at random. With none, a room named DefaultRoom with
		// a 10-player cap is joined or created.
		if (PhotonNetwork.GetRoomList().Length > 0)
			PhotonNetwork.JoinRandomRoom();
		else
		{
			RoomOptions roomOp = new RoomOptions();
			roomOp.MaxPlayers = 10;

			PhotonNetwork.JoinOrCreateRoom ("DefaultRoom", roomOp, TypedLobby.Default);
		}


	}
	// CALLBACKS
	void OnGUI()
	{
		if (PhotonNetwork.inRoom)
			return;
		
		// Shows the connection state on screen until a room is entered.
		GUILayout.Label(PhotonNetwork.connectionStateDetailed.ToString());
	}
	void OnJoinedLobby()
	{
		Debug.Log ("Joined lobby");

		// The refresh is deferred by a short Invoke instead of running inside the callback.
		Invoke ("RefreshRoomList", 0.01f);

		PhotonNetwork.playerName = GameController.controller.playerName;

		playNowButton.interactable = true;
	}
	void OnPhotonJoinRoomFailed()
	{
		Debug.Log ("Joined room failed");
		// Hides the loading image so the player can pick another room.
		loadImage.SetActive (false);
	}

	void OnJoinedRoom()
	{
		Debug.Log ("Joined room");

		loadImage.SetActive (true);

		LoadScene ();
	}
	//################################
	//################################
	//################################
	//################################
	void LoadScene()
	{
		PhotonNetwork.LoadLevel ("scene2");
	}
	void CreateRoom()
	{
		RoomOptions roomOp = new RoomOptions();
		roomOp.MaxPlayers = 10;

		PhotonNetwork.CreateRoom (roomName.text, roomOp, TypedLobby.Default);
	}

	void Exit()
	{
		// Disconnects before leaving, so Start connects again when this screen is next loaded.
		PhotonNetwork.Disconnect ();

		UnityEngine.SceneManagement.SceneManager.LoadScene ("characterSelect");
	}
}

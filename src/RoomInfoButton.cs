using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the room list: the room's name, its players and the button that joins it.
/// </summary>
public class RoomInfoButton : MonoBehaviour
{
    public Text roomName;
    public Text numberOfPlayers;
    public Button joinButton;
}

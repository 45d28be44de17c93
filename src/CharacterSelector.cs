/*
 * Shows one character object at a time from a list and takes the player's name; the enter button
 * appears only while the name has non-blank text. GoToRoomList stores the name and the shown
 * object's name on GameController, saving after each, then loads the room list scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class CharacterSelector : MonoBehaviour
{
	public List<GameObject> charactersList = new List<GameObject>();

	public InputField nameInput;

	public GameObject connectingImage;

	private int index;

	public Button enterButton;
	void Start()
	{
		if (GameController.controller.playerName != string.Empty)
			nameInput.text = GameController.controller.playerName;
	}

	void Update ()
	{
		// Spins the shown character 0.5 degrees about Y every frame, so the spin speed depends on
		// frame rate.
		charactersList[index].transform.Rotate (0, 0.5f, 0);

		if (nameInput.text.Trim() == string.Empty)
			enterButton.gameObject.SetActive (false);
		else
			enterButton.gameObject.SetActive (true);
	}

	public void Next()
	{
		charactersList[index].SetActive (false);

		// Wraps to the first entry: with three characters, index 2 goes back to 0.
		if (index + 1 < charactersList.Count) 
		{
			index ++;
			charactersList[index].SetActive (true);

		} else
		{
			index = 0;	
			charactersList[index].SetActive (true);
		}
	}

	public void Previous() 
	{
		charactersList[index].SetActive (false);

		if (index - 1 < 0) 
		{
			// At index 0 this adds Count - 1, so with three characters it lands on 2, the last
			// entry.
			index += charactersList.Count - 1;
			charactersList [index].SetActive (true);
		} else
		{
			index --;
			charactersList[index].SetActive (true);
		}
	}

	void SetPlayerName()
	{
		GameController.controller.playerName = nameInput.text;
		GameController.controller.Save ();
	}

	void SetSelectedCharacter()
	{
		GameController.controller.selectedCharacter = charactersList [index].name;
		GameController.controller.Save ();
	}

	void LoadScene()
	{
		connectingImage.SetActive(true);

		SceneManager.LoadScene ("roomList");
	}

	public void exit()
	{
		connectingImage.SetActive(true);

		SceneManager.LoadScene ("mainMenu");
	}

	public void GoToRoomList()
	{
		SetPlayerName ();
		SetSelectedCharacter ();
		LoadScene ();

	}
}

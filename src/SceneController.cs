/*
 * Controls the match-scene UI. Every frame with no player reference in GameController, it shows
 * the respawn UI and hides the mobile controls. BackToMenu resets the score, leaves the Photon
 * room and loads the room list scene asynchronously, with a loading bar showing progress.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class SceneController : MonoBehaviour
{
    public GameObject respawnUI;
    public GameObject mobileUI;
    public Slider loadingBar;
    public GameObject loadingImage;

    private AsyncOperation async;

    void Update()
    {
        if (GameController.controller.PlayerLastReference == null)
        {
            EnableSpawnUI();
            DisableMobileUI();
        }
    }

    public void BackToMenu()
    {
        loadingImage.SetActive(true);	
        PhotonNetwork.player.SetScore(0);
        PhotonNetwork.LeaveRoom();
        StartCoroutine(LoadLevelWithBar());
    }

    IEnumerator LoadLevelWithBar()
    {
        async = SceneManager.LoadSceneAsync("roomList");

        while (!async.isDone){
            loadingBar.value = async.progress;
            yield return null;
        }

    }

    void EnableSpawnUI()
    {
        respawnUI.SetActive(true);
    }

    void DisableMobileUI()
    {
        mobileUI.SetActive(false);
    }

}

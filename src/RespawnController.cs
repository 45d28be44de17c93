/*
 * Runs the death screen. Each enable starts a countdown, hides the restart controls and item
 * canvas, and every second enable shows a skippable ad. When the countdown ends, the restart
 * button appears. Restart respawns the player through the network manager and hides this screen
 * again.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class RespawnController : MonoBehaviour {

    public float cooldownTime = 15.0f;
    public Text cooldown;
    private float coolDownStartTime;

    public GameObject spawnPoints;
    public Text restartText;
    public Button restartButton;
    public GameObject playerPrefab;
    public GameObject itemsCanvas;
    public GameObject mobileUI;

    public NetworkManager networkManager;

    public AdManager adManager;    
    public int numberOfDeaths;

    void OnEnable()
    {
        coolDownStartTime = Time.time;
        restartText.gameObject.SetActive(false);
        restartButton.gameObject.SetActive(false);
        itemsCanvas.SetActive(false);

        numberOfDeaths++;

        // The counter resets after the ad, so ads play on enables 2, 4, 6.
        if (numberOfDeaths == 2)
        {
            adManager.ShowSkippableVideo("skippableVideo");
            numberOfDeaths = 0;
        }
    }

    void Update()
    {
        if(coolDownStartTime + cooldownTime > Time.time)
        {
            float timeToPlay = (coolDownStartTime + cooldownTime) - Time.time;
            // The remaining time is rounded, so 14.6 seconds left shows as 15.
            cooldown.text = Mathf.Round(timeToPlay).ToString();
        }
        else
        {
            restartText.gameObject.SetActive(true);
            restartButton.gameObject.SetActive(true);
        }
    }

    // restart the player when the restart button is pressed
    public void Restart()
    {
        Transform[] spawnPointsArray = spawnPoints.GetComponentsInChildren<Transform>();
        networkManager.InstantiateOnNetwork();
        itemsCanvas.SetActive(true);
        mobileUI.SetActive(true);
        gameObject.SetActive(false);
    }
}

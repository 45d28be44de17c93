/*
 * Runs the match scene over Photon. On Start, if connected, it spawns the local player at a random
 * respawn point, stores it in GameController and resets its score. Inside a room, every client
 * runs a coroutine that reorders the ranking list, and the master client also keeps the enemy
 * count topped up and drops items at free spots. Join and leave callbacks keep the ranking list in
 * step and post messages that vanish after five seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;


public class NetworkManager : Photon.MonoBehaviour
{
    /// <summary>
    /// Used for player spawns, item drops and enemy waypoints; each use picks a random index, so
    /// the array needs at least one entry.
    /// </summary>
    public Transform[] respawnPositions;
    public GameObject messagePanelLayoutPanel;
    public GameObject messagePanelText;
    public GameObject rankingContent;
    public GameObject rankingButton;
    public Text score;
    
    // Enemies
    private int totalEnemiesInRoom = 0;
    /// <summary>
    /// Target count of objects tagged Enemy; UpdateEnemies adds at most one per second until it is
    /// reached.
    /// </summary>
    public int totalEnemies = 1;
    public List<GameObject> enemies = new List<GameObject>();


    /// <summary>
    /// Prefab names used for item drops, also copied into each spawned enemy.
    /// </summary>
    public List<string> itemsName = new List<string>();

    private List<PhotonPlayer> rankingPlayers = new List<PhotonPlayer>();

    // Use this for initialization
    void Start()
    {

        if (PhotonNetwork.connected)
        {
            Connected();
        }

        if (PhotonNetwork.inRoom){
            StartCoroutine(UpdateRanking());

            if (PhotonNetwork.isMasterClient){
                StartCoroutine(UpdateEnemies());
                StartCoroutine(RespawnItems());
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        score.text = PhotonNetwork.player.GetScore().ToString();
    }

    public void Connected()
    {
        InstantiateOnNetwork();
    }

    public void InstantiateOnNetwork()
    {
        int positionIndex = Random.Range(0, respawnPositions.Length);

        GameObject player = PhotonNetwork.Instantiate(GameController.controller.selectedCharacter, respawnPositions[positionIndex].position, Quaternion.identity, 0);
        GameController.controller.PlayerLastReference = player;

        PhotonNetwork.player.SetScore(0);

        rankingPlayers.Clear();
        rankingPlayers.AddRange(PhotonNetwork.playerList);

    }

    void OnPhotonPlayerConnected(PhotonPlayer playerConnected)
    {
        rankingPlayers.Add(playerConnected);
        CreateInfoMessage(playerConnected.NickName + " Enter the room ", Color.white);
    }

    void OnPhotonPlayerDisconnected(PhotonPlayer playerDisconnected)
    {
        rankingPlayers.Remove(playerDisconnected);
        playerDisconnected.SetScore(0);
        CreateInfoMessage(playerDisconnected.NickName + " Leave the room ", Color.red);
    }

    void CreateInfoMessage(string message, Color color)
    {
        GameObject currentMessage = Instantiate(messagePanelText);
        currentMessage.transform.SetParent(messagePanelLayoutPanel.transform);
        currentMessage.GetComponent<Text>().text = message;
        currentMessage.GetComponent<Text>().color = color;

        Destroy(currentMessage, 5f);
    }

    IEnumerator UpdateRanking()
    {
        rankingPlayers.Clear();
        rankingPlayers.AddRange(PhotonNetwork.playerList);
        while (true){
            //bubble sort

            for (int i = 0; i < rankingPlayers.Count; i++)
            {
                // One pass every three seconds swaps each adjacent pair where the lower score
                // comes first. An order can take several passes to settle: scores 1,2,3 become
                // 2,3,1 after one pass and 3,2,1 after the next.
                if (i + 1 < rankingPlayers.Count && rankingPlayers[i].GetScore() < rankingPlayers[i + 1].GetScore())
                {
                    PhotonPlayer aux = rankingPlayers[i];
                    rankingPlayers[i] = rankingPlayers[i + 1];
                    rankingPlayers[i + 1] = aux;
                }
            }

            yield return new WaitForSecondsRealtime(3f);
        }
        
    }

    public List<PhotonPlayer> GetRankingList()
    {
        return rankingPlayers;
    }

    IEnumerator RespawnItems()
    {
        while (true)
        {
            int positionIndex = Random.Range(0, respawnPositions.Length);

            // Skips a spot that already has a child, such as an earlier drop parented to it, or
            // that is itself tagged Pickup. Only one spot is tried every ten seconds.
            if (!(respawnPositions[positionIndex].childCount > 0 || respawnPositions[positionIndex].gameObject.CompareTag("Pickup")))
            {
                int itemIndex = Random.Range(0, itemsName.Count);

                GameObject currentObject = PhotonNetwork.InstantiateSceneObject(itemsName[itemIndex],
                    respawnPositions[positionIndex].position, Quaternion.Euler(new Vector3(0,0,90)), 0, null);

                currentObject.transform.SetParent(respawnPositions[positionIndex]);
            }

            yield return new WaitForSecondsRealtime(10f);
        }
    }

    IEnumerator UpdateEnemies()
    {
        while (true)
        {
            totalEnemiesInRoom = GameObject.FindGameObjectsWithTag("Enemy").Count();

            if (totalEnemiesInRoom < totalEnemies)
            {
                int positionIndex = Random.Range(0, respawnPositions.Length);

                GameObject enemyInstance = PhotonNetwork.InstantiateSceneObject(enemies[Random.Range(0, enemies.Count)].name, respawnPositions[positionIndex].position,
                    Quaternion.identity, 0, null);

                // New enemies get every respawn point as waypoints and the item names added to
                // their own lists.
                enemyInstance.GetComponent<StateController>().wayPointList.AddRange(respawnPositions);
                enemyInstance.GetComponent<Enemy>().itemsName.AddRange(itemsName);
            }

            yield return new WaitForSecondsRealtime(1f);
        }
    }
}

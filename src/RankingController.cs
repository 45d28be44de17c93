/*
 * Rebuilds the ranking list every frame. It copies the network manager's ranking, returns every
 * current row to the pool, then takes one pooled row per player in list order and numbers the rows
 * from one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankingController : MonoBehaviour {

    public NetworkManager networkManager;
    public Transform rankingContent;
    public SimpleObjectPool poolOfRankingButtons;

    private List<PhotonPlayer> rankingPlayers = new List<PhotonPlayer>();

    private void Update()
    {
        rankingPlayers.Clear();
        rankingPlayers.AddRange(networkManager.GetRankingList());

        RemoveButtons();
        AddButtons();
    }

    private IEnumerator RefreshDisplay()
    {
        while(true)
        {
            rankingPlayers.Clear();
            rankingPlayers.AddRange(networkManager.GetRankingList());

            RemoveButtons();
            AddButtons();

            yield return new WaitForSecondsRealtime(3);
        }
    }

    private void RemoveButtons()
    {
        // The loop ends only once ReturnObject takes the first child out from under
        // rankingContent.
        while(rankingContent.childCount > 0)
        {
            GameObject toRemove = rankingContent.GetChild(0).gameObject;
            poolOfRankingButtons.ReturnObject(toRemove);
        }
    }

    private void AddButtons()
    {
        // buttons
        for(int i=0; i < rankingPlayers.Count; i++)
        {
            PhotonPlayer player = rankingPlayers[i];

            GameObject rankingObject = poolOfRankingButtons.GetObject();
            RankingButton rankingButton = rankingObject.GetComponent<RankingButton>();
            // Positions are one-based, so the first player in the list shows as 1.
            rankingButton.Setup(player, i+1);
            rankingObject.transform.SetParent(rankingContent);

        }
    }

    public void EnableDisableRanking()
    {
        // Hiding the panel also stops Update from rebuilding the rows.
        if(gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }
}

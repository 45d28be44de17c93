/*
 * Fills one ranking row's text with the player's position, nickname and score, read once when
 * Setup runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingButton : MonoBehaviour {

    public Text nameText;
    public Text scoreText;

    private string playerName;
    private int playerPosition;
    private int playerScore;

    private void UpdateUI()
    {
        nameText.text = playerPosition + " : " + playerName + " - Score: " + playerScore;
    }

    public void Setup(PhotonPlayer player, int position)
    {
        // A null player leaves the row showing its previous text.
        if(player != null)
        {
            playerPosition = position;
            playerScore = player.GetScore();
            playerName = player.NickName;

            UpdateUI();
        }
    }
}

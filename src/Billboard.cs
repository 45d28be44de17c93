using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Health bar and name tag above a player, turned toward the main camera.
/// </summary>
public class Billboard : MonoBehaviour
{
    public int currentHealth = PlayerHealthController.maxHealth;
    public string playerName;

    public Image healthFill;
    public Text nameText;

    void Update()
    {
        healthFill.fillAmount = (float) currentHealth / PlayerHealthController.maxHealth;
        nameText.text = playerName;

        transform.rotation = Camera.main.transform.rotation;
    }
}

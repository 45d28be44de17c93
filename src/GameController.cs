using UnityEngine;
using System.IO;

/// <summary>
/// Keeps the player's name, the selected character and the local player across scenes, and saves the
/// name and character between runs.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController controller;

    public string playerName = string.Empty;
    public string selectedCharacter;
    public GameObject PlayerLastReference;

    private string SavePath
    {
        get { return Path.Combine(Application.persistentDataPath, "playerInfo.dat"); }
    }

    void Awake()
    {
        // Only the first controller lives on; a scene that brings another one loses it.
        if (controller == null)
        {
            DontDestroyOnLoad(gameObject);
            controller = this;
            Load();
        }
        else if (controller != this)
        {
            Destroy(gameObject);
        }
    }

    public void Save()
    {
        File.WriteAllLines(SavePath, new[] { playerName, selectedCharacter ?? string.Empty });
    }

    void Load()
    {
        if (!File.Exists(SavePath)) return;

        string[] saved = File.ReadAllLines(SavePath);
        playerName = saved[0];
        selectedCharacter = saved[1];
    }
}

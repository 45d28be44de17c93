/*
 * Plays the Unity Ads placement its caller names, through Advertisement.Show.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    public void ShowSkippableVideo(string placement)
    {
        Advertisement.Show(placement);
    }
}

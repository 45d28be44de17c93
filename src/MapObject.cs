/*
 * Pairs a UI image with the game object it marks.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapObject
{
    public Image icon { get; set; }
    public GameObject owner { get; set; }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Floating texts over the canvas, such as the damage a player takes.
/// </summary>
public static class PopUpTextController
{
    private static GameObject _canvas;
    private static GameObject _popUpText;

    public static void Initialize()
    {
        _canvas = GameObject.Find("Canvas");
        _popUpText = Resources.Load("PopUpText") as GameObject;
    }

    public static void CreateFloatingText(string text, Color color, Transform location)
    {
        GameObject instance = Object.Instantiate(_popUpText, location.position, Quaternion.identity);
        instance.transform.SetParent(_canvas.transform);
        instance.GetComponent<Text>().text = text;
        instance.GetComponent<Text>().color = color;

        // The text is gone after a moment.
        Object.Destroy(instance, 1f);
    }
}

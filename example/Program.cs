// The start: plays the engine's part for the game in src/. It registers the scenes and prefabs, reads the
// commands the README lists from standard input, one a line, runs a frame after each, and prints what the
// player would see: Debug.Log lines, each scene it loads, and what show asks for.
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CnControls;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
    /// <summary>
    /// The scene Frame last reported. It starts null, so the first frame that sees a scene prints
    /// it, and every later change of Engine.activeScene is printed once.
    /// </summary>
    static string shownScene;

    public static void Main()
    {
        // Register fills Engine.scenes with the builders that LoadScene names below, such as
        // "characterSelect", so it has to run first.
        Scenes.Register();
        SceneManager.LoadScene("characterSelect");
        Frame();
        Frame();
        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            // Runs of spaces count as one. A blank or all-space line gives no words and is skipped
            // without a frame.
            var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // raw splits the trimmed line at single spaces into at most three pieces, so the third
            // keeps the rest of the line as typed. For example, "type NameInput Sir  Bob" gives
            // raw[2] "Sir  Bob". A missing word shows up as an IndexOutOfRangeException and a bad
            // number as a FormatException; both are printed and the loop goes on.
            try { Do(words, line.TrimStart().Split(' ', 3)); }
            catch (System.Exception e) when (e is System.ArgumentException || e is System.InvalidOperationException || e is System.FormatException || e is System.IndexOutOfRangeException)
            {
                Print(e.Message);
            }
            // A frame follows every command, including one that failed or was unknown.
            Frame();
        }
    }

    static void Print(string text) => System.Console.WriteLine(text);

    static void Frame()
    {
        Engine.Frame();
        // Frames in the same scene end here, so the server start below runs once for each scene
        // change.
        if (Engine.activeScene == shownScene) return;
        shownScene = Engine.activeScene;
        Print("Scene loaded: " + shownScene);
        // The master client's scene starts as the UNet server too.
        if (PhotonNetwork.isMasterClient)
            foreach (var server in Engine.objects.SelectMany(o => o.GetComponents<NetworkBehaviour>()).ToList()) server.OnStartServer();
    }

    /// <summary>w holds the command's words; raw its first two words and the rest of the line as typed.</summary>
    static void Do(string[] w, string[] raw)
    {
        switch (w[0])
        {
            // Sets the text of the InputField on an active object. With nothing after the object's
            // name, the field is cleared.
            case "type": Active(w[1]).GetComponent<InputField>().text = raw.Length > 2 ? raw[2] : ""; break;
            case "click": Click(w[1]); break;
            case "press": CrossPlatformInputManager.SetButtonDown(w[1]); break;
            case "release": CrossPlatformInputManager.SetButtonUp(w[1]); break;
            case "axis": CnInputManager.SetAxis(w[1], Number(w[2])); break;
            // Runs seconds × 60 frames in all: the loop starts at 1, and Main's frame after the
            // command adds the last one. For example, "wait 2" runs 119 frames here plus 1.
            case "wait": for (int i = 1; i < Number(w[1]) * 60; i++) Frame(); break;
            case "room": PhotonServer.AddRoom(w[1], int.Parse(w[2]), int.Parse(w[3])); break;
            case "join": PhotonServer.Join(w[1], w[2]); break;
            case "leave": PhotonServer.Leave(w[1]); break;
            // The height is always 0; the two numbers give x and z.
            case "move": PhotonServer.Move(w[1], new Vector3(Number(w[2]), 0, Number(w[3]))); break;
            // Each object gets OnTriggerEnter with the other's collider, the way both sides of a
            // trigger contact are told.
            case "touch":
                GameObject a = Active(w[1]), b = Active(w[2]);
                a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
                b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
                break;
            // The handler gets the second object itself, not its collider.
            case "particles": Active(w[1]).SendMessage("OnParticleCollision", Active(w[2])); break;
            case "show":
                // Unlike Active, this search includes inactive objects, so hidden panels can be
                // inspected.
                if (w.Length > 1) Show(Engine.Find(w[1], false) ?? throw new System.ArgumentException("no object " + w[1]));
                else Show();
                break;
            default: Print("unknown command: " + w[0]); break;
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same whatever the machine's locale is.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static GameObject Active(string name) => Engine.Find(name, true) ?? throw new System.ArgumentException("no active object " + name);

    static void Click(string name)
    {
        // An active room row whose name text matches wins first. Otherwise a Button on any object
        // of that name is used, active or not, so an inactive button gets a printed message rather
        // than an error.
        var button = Engine.objects.Select(o => o.GetComponent<RoomInfoButton>()).FirstOrDefault(r => r != null && r.gameObject.activeInHierarchy && r.roomName.text == name)?.joinButton
            ?? Engine.Find(name, false)?.GetComponent<Button>() ?? throw new System.ArgumentException("no button " + name);
        if (!button.gameObject.activeInHierarchy) Print(name + " is not active");
        else if (!button.interactable) Print(name + " is not interactable");
        else button.onClick.Invoke();
    }

    static void Show()
    {
        Print("scene " + Engine.activeScene);
        // Walks every root's hierarchy, then prints only text, input, button, slider and image
        // components, in that order of checks.
        var shown = Engine.objects.Where(o => o.transform.parent == null).SelectMany(o => o.GetComponentsInChildren<Transform>());
        foreach (var go in shown.Select(t => t.gameObject))
            foreach (var c in go.GetComponents<Component>())
            {
                string path = Engine.Path(go);
                switch (c)
                {
                    case Text t: Print($"  text {path}: \"{t.text}\" {t.color}"); break;
                    case InputField f: Print($"  input {path}: \"{f.text}\""); break;
                    case Button b: Print($"  button {path}" + (b.interactable ? "" : " (not interactable)")); break;
                    case Slider s: Print($"  slider {path}: {Format(s.value)}"); break;
                    case Image i: Print($"  image {path}: {Format(i.sprite)} fill {Format(i.fillAmount)}"); break;
                }
            }
        // Labels drawn through GUILayout are printed after the scene objects.
        foreach (var label in GUILayout.labels) Print("  label " + label);
    }

    static void Show(GameObject go)
    {
        Print($"{Engine.Path(go)} at {go.transform.position} turned {Format(go.transform.rotation.eulerAngles.y)}" + (go.activeInHierarchy ? "" : " (inactive)"));
        foreach (var c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            var type = c.GetType();
            // Public instance fields are listed for every component type.
            var fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Format(f.GetValue(c)));
            // The stand-ins' own state, such as AudioSource.isPlaying, is in properties.
            var properties = type.Assembly != typeof(Engine).Assembly ? Enumerable.Empty<string>()
                : type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(p => p.Name + "=" + Format(p.GetValue(c)));
            Print("  " + type.Name + ": " + string.Join(" ", fields.Concat(properties)));
        }
    }

    /// <summary>
    /// Unity objects print by name, and a destroyed one prints "null" through its bool conversion.
    /// Floats keep up to two decimals, so 1/3 prints "0.33". The string case must come before
    /// IEnumerable, or a string would print as a list of characters. IDictionary likewise comes
    /// before IEnumerable, so entries print as key=value.
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "null",
        Object o => o ? o.name : "null",
        string s => s,
        float f => f.ToString("0.##", CultureInfo.InvariantCulture),
        IDictionary d => "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + "=" + Format(d[k]))) + "}",
        IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]",
        _ => System.Convert.ToString(value, CultureInfo.InvariantCulture)
    };
}

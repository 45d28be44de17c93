using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Runs the start (example/) on typed commands, as a user would, and reads what it prints.</summary>
static class Start
{
    /// <summary>Ann enters the character select, then creates the room Arena: scene2 with her Knight.</summary>
    public const string InRoom = "type NameInput Ann\nclick Enter\nwait 0.5\ntype RoomName Arena\nclick CreateRoom\nwait 0.5\n";

    /// <summary>Bob enters the room with a Samurai and goes out of the enemies' sight.</summary>
    public const string BobJoins = "join Bob Samurai\nmove Bob 20 20\n";

    public static string Repeat(int times, string command) => string.Concat(Enumerable.Repeat(command + "\n", times));
    public static string BobHitsAnn(int hits) => Repeat(hits, "touch Bob/Sword Knight(Clone)");

    public static string Run(string commands, string dataPath = null)
    {
        var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        string data = info.Environment["PERSISTENT_DATA_PATH"] = dataPath ?? Directory.CreateTempSubdirectory().FullName;
        using var start = Process.Start(info);
        start.StandardInput.Write(commands);
        start.StandardInput.Close();
        string output = start.StandardOutput.ReadToEnd();
        start.WaitForExit();
        if (dataPath == null) Directory.Delete(data, true);
        return output;
    }

    /// <summary>What the start printed for each command that asked it to show something, in order.</summary>
    public static string[] Shows(string output) => Regex.Split(output, @"^(?=scene |\S+ at \(|no object )", RegexOptions.Multiline).Skip(1).ToArray();

    /// <summary>The position "(x, y, z)" a show of an object printed.</summary>
    public static float[] Position(string show) =>
        Regex.Match(show, @" at \(([-\d.]+), ([-\d.]+), ([-\d.]+)\)").Groups.Values.Skip(1).Select(g => float.Parse(g.Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
}

using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the host as a player does: typed commands in, what the game prints out. Each test gets
// its own saved prefs, written beforehand as key=value lines.
public class Player
{
    public readonly string prefs = Path.GetTempFileName();

    public Player(params string[] saved)
    {
        File.WriteAllLines(prefs, saved);
    }

    public string Play(params string[] commands)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        // A new start of the program: the game's statics begin anew.
        sound.mute = false;
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            Host.Run(new StringReader(string.Join("\n", commands)));
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public string Saved => File.ReadAllText(prefs);

    // Into GameScene through the menu, as a player goes.
    public static readonly string[] Game = { "wait 2.1", "click startBtn", "click playBtn", "wait 1.1" };

    public static string[] With(params string[][] parts) => parts.SelectMany(p => p).ToArray();

    // A finished mission: its tick shows, its item button is disabled and points were added.
    public static void Done(string item)
    {
        Assert.True(Host.Find(item + "/tick").activeSelf);
        Assert.False(Host.Find(item).GetComponent<UnityEngine.UI.Button>().enabled);
        Assert.True(int.Parse(Host.Find("scoreText").GetComponent<TMPro.TextMeshProUGUI>().text) > 0);
    }

    public static string[] Repeat(int times, params string[] commands) =>
        Enumerable.Repeat(commands, times).SelectMany(c => c).ToArray();
}

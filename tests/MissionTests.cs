/*
 * Plays the six missions through Player scripts and checks sounds, saved prefs and component
 * state. The static arrays are the command script for each mission, built with With and Repeat,
 * and several tests reuse one Player so saved prefs carry over between runs. PlayThrough runs a
 * mission after the Game commands, prints its panel, closes it, asserts the clear text and that
 * Host.Find no longer finds the panel, then calls Done for the item.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class MissionTests
{
    /// <summary>
    /// Each firework is dropped on the slot of the same number.
    /// </summary>
    public static readonly string[] Bom = { "click bomItem", "drag items/fw1 slots/fw1", "drag items/fw2 slots/fw2", "drag items/fw3 slots/fw3" };
    public static readonly string[] Fire = { "click fireItem", "drag string1 launcher1/pop", "drag string2 launcher2/pop",
        "drag string3 launcher3/pop", "drag string4 launcher4/pop", "drag string5 launcher5/pop", "wait 1.1" };
    public static readonly string[] Blow = { "click blowItem", "drag horn man1", "press horn", "drag horn man2", "press horn",
        "drag horn man3", "press horn" };
    /// <summary>
    /// Three spoonfuls go into each glass, each one taken from the fruit first, with 0.6 s between
    /// pours.
    /// </summary>
    public static readonly string[] Pour = With(new[] { "click pourItem" },
        Repeat(3, "drag spoon fruit", "drag spoon glass1", "wait 0.6"), Repeat(3, "drag spoon fruit", "drag spoon glass2", "wait 0.6"),
        new[] { "wait 0.5" });
    /// <summary>
    /// Seven rounds of rubbing first one cheek and then the other make fourteen rubs, each 0.5 s
    /// apart.
    /// </summary>
    public static readonly string[] Make = With(new[] { "click makeItem" },
        Repeat(7, "drag stick cheek1", "wait 0.5", "drag stick cheek2", "wait 0.5"), new[] { "wait 0.6" });
    public static readonly string[] Foto = { "click fotoItem", "click nextBtn1", "click nextBtn2", "type input Happy New Year all!",
        "click sendBtn", "wait 1.1" };

    // Plays a mission, shows the panel, closes it: the panel is gone and the mission done.
    static string PlayThrough(Player player, string item, string panel, string[] mission)
    {
        string output = player.Play(With(Game, mission, new[] { "show " + panel, "click closeBtn" }));
        Assert.Contains("clearText \"Clear!\"", output);
        // Host.Find must throw InvalidOperationException for the closed panel.
        Assert.Throws<System.InvalidOperationException>(() => Host.Find(panel));
        Done(item);
        return output;
    }

    [Fact]
    public void FireworksOnTheirSlotsAndTheColorsAchievementOnce()
    {
        var player = new Player();
        player.Play(With(Game, new[] { "click bomItem", "drag items/fw1 slots/fw2" }));
        // A firework dropped on the wrong slot ends at world x −100 rather than on that slot.
        Assert.Equal(-100f, Host.Find("items/fw1").transform.position.x);
        string output = PlayThrough(player, "bomItem", "bomUI", Bom);
        Assert.Contains("sound firesd\nsound firesd\nsound firesd\nsound clearsd\nsound achivesd\n", output);
        Assert.Contains("colors=1", player.Saved);
        // A second completion plays no achievement sound, so the colors achievement is given once.
        Assert.DoesNotContain("achivesd", player.Play(With(Game, Bom)));
    }

    [Fact]
    public void FiveLaunchesAndTheFiresAchievementFromTheFourth()
    {
        var player = new Player();
        player.Play(With(Game, new[] { "click fireItem", "drag string1 launcher1/rocket" }));
        // A string dropped on the rocket rather than the pop of its launcher sits at local y −31.
        Assert.Equal(-31f, Host.Find("string1").transform.localPosition.y);
        string output = PlayThrough(player, "fireItem", "fireUI", With(Fire, new[] { "wait 0.5", "show achive" }));
        Assert.Contains("fire=1", player.Saved);
        // A first completion saves fire=1 and leaves the achievement panel hidden.
        Assert.Contains("no active achive", output);
        player = new Player("fire=3");
        // Seeded with fire=3, this run plays the achievement sound, shows the panel and saves
        // fires=3.
        Assert.Contains("achivesd\nachive", player.Play(With(Game, Fire, new[] { "wait 0.5", "show achive" })));
        Assert.Contains("fires=3", player.Saved);
    }

    [Fact]
    public void ScaringTheThreeMenWithTheHorn()
    {
        string output = PlayThrough(new Player(), "blowItem", "blowUI", Blow);
        Assert.Contains("sound hornsd\nsound shoutsd\nsound runsd\n", output);
    }

    [Fact]
    public void PouringFruitIntoBothGlassesButNotFromAnEmptySpoon()
    {
        var player = new Player();
        // Dragging the spoon to a glass without first touching the fruit gives no pop sound.
        Assert.DoesNotContain("popsd", player.Play(With(Game, new[] { "click pourItem", "drag spoon glass1", "wait 0.6" })));
        PlayThrough(player, "pourItem", "pourUI", Pour);
    }

    [Fact]
    public void RubbingTheCheeksByTurnsFillsTheBar()
    {
        var player = new Player();
        player.Play(With(Game, new[] { "click makeItem", "drag stick cheek1", "wait 0.5", "drag stick cheek1", "wait 0.5" }));
        Assert.True(Host.Find("cheek2").GetComponent<Image>().color.a > 0);
        // Rubbing the same cheek twice keeps cheek2 visible, and the bar sits near one counted rub
        // of the fourteen in Make (1/14 ≈ 0.071).
        Assert.InRange(Host.Find("bar").GetComponent<Image>().fillAmount, 0.07f, 0.08f);
        PlayThrough(player, "makeItem", "makeUI", Make);
    }

    [Fact]
    public void ThePhotoGreetingTakesOnlyTheAcceptedSpellings()
    {
        var player = new Player();
        string output = player.Play(With(Game, new[] { "click fotoItem", "click nextBtn1", "click nextBtn2",
            "type input Happy New Year All", "show step3", "type input HAPPY NEW YEAR ALL!", "show step3" }));
        // Neither the lowercase all without "!" nor the all-caps spelling brings up sendBtn.
        Assert.DoesNotContain("sendBtn", output);
        PlayThrough(player, "fotoItem", "fotoUI", Foto);
    }

    [Fact]
    public void ClosingBeforeDoneLeavesTheMissionOpen()
    {
        new Player().Play(With(Game, new[] { "click blowItem", "drag horn man1", "press horn", "click closeBtn" }));
        Assert.True(Host.Find("blowItem").GetComponent<Button>().enabled);
        Assert.True(Host.Find("blowItem/icon").activeSelf);
        // Closing halfway keeps the item button enabled, its icon shown and the score at 0.
        Assert.Equal("0", Host.Find("scoreText").GetComponent<TextMeshProUGUI>().text);
    }
}

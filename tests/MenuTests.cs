/*
 * Drives the splash and menu scenes through Player scripts and checks the printed trees, sounds,
 * scene loads and the quit line. Menu scripts begin with wait 2.1 because the splash hands over to
 * MenuScene between 1.9 and 2.1 s, as the first test pins down.
 */
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SplashOpensTheMenuAfterTwoSeconds()
    {
        // Splitting at the scene line separates the splash tree from the menu tree.
        string[] parts = new Player().Play("wait 1.9", "show", "wait 0.2", "show menu").Split("scene MenuScene");
        Assert.Contains("load", parts[0]);
        Assert.Contains("startBtn", parts[1]);
    }

    [Fact]
    public void StartPanelOpensClosesAndPlaysAfterOneSecond()
    {
        var player = new Player();
        string open = player.Play("wait 2.1", "click startBtn", "show menu");
        Assert.Contains("startUI\n    playBtn\n    closeStartBtn", open);
        // With startUI open, the two-space indented startBtn and the achievement button must be
        // gone from the menu tree.
        Assert.DoesNotContain("\n  startBtn", open);
        Assert.DoesNotContain("achiveBtn", open);
        string closed = player.Play("wait 2.1", "click startBtn", "click closeStartBtn", "show menu");
        Assert.Contains("  startBtn\n  achiveBtn\n  moreBtn\n", closed);
        Assert.DoesNotContain("startUI", closed);
        string play = player.Play("wait 2.1", "click startBtn", "click playBtn", "wait 0.9", "show menu", "wait 0.2");
        Assert.Matches("sound startsd\nmenu\n(.|\n)*scene GameScene", play);
    }

    [Fact]
    public void EachSavedAchievementUnlocksItsRowOnly()
    {
        var player = new Player();
        // With nothing saved, all four achievement rows show a lock.
        Assert.Equal(4, System.Text.RegularExpressions.Regex.Matches(player.Play("wait 2.1", "click achiveBtn", "show list"), "lock").Count);
        player = new Player("colors=1", "count=1");
        string output = player.Play("wait 2.1", "click achiveBtn", "show list");
        Assert.Contains("fires\n    icons\n      blank\n      blank\n      lock", output);
        // Unlocked rows print blank at row depth where locked rows print lock under icons.
        Assert.Contains("colors\n    icons\n      blank\n      blank\n    blank", output);
        Assert.Contains("complete\n    icons\n      blank\n      blank\n      lock", output);
        Assert.Contains("count\n    icons\n      blank\n      blank\n    blank", output);
        // The marker of an unlocked row is green, while a locked row's marker is red.
        Assert.Equal(1f, Host.Find("colors/marker").GetComponent<Image>().color.g);
        Assert.Equal(1f, Host.Find("fires/marker").GetComponent<Image>().color.r);
        Assert.DoesNotContain("achiveUI", player.Play("wait 2.1", "click achiveBtn", "click closeAchiveBtn", "show menu"));
    }

    [Fact]
    public void EscapeTogglesTheExitDialogAndYesQuits()
    {
        string output = new Player().Play("wait 2.1", "key escape", "show exitUI", "click noBtn", "show menu",
            "key escape", "key escape", "show menu", "key escape", "click yesBtn", "show");
        string[] parts = output.Split("quit");
        Assert.Contains("exitUI\n  yesBtn\n  noBtn", parts[0]);
        // A two-space indented exitUI would list the dialog under menu; after noBtn and after a
        // second escape it must be absent.
        Assert.DoesNotContain("  exitUI", parts[0]);
        // Only a newline follows quit, so the last show prints nothing.
        Assert.Equal("\n", parts[1]);
    }
}

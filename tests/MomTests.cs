/*
 * Checks what happens when the mom looks in after the countdown. A panel still open at that moment
 * ends the game as caught, and a closed one lets her leave while play goes on.
 */
using System.Linq;
using UnityEngine.UI;
using Xunit;
using static Player;

public class MomTests
{
    [Fact]
    public void PanelOpenWhenMomLooksInIsCaught()
    {
        var player = new Player();
        // Opening the count panel and waiting 33 seconds leaves it open when she looks in; overUI
        // is checked once more four seconds later.
        string output = player.Play(With(Game, new[] { "click countItem", "wait 33", "show canvas2", "show overUI", "wait 4", "show overUI" }));
        Assert.Contains("sound warnsd\nsound angrysd\ncanvas2\nno active overUI\n", output);
        Assert.All(Host.Find("itemPanel").GetComponentsInChildren<Button>(), b => Assert.False(b.enabled));
        Assert.Contains("sound oversd\nad gameover-interstitial\noverUI\n  overText \"Sarah has been caught by her mom!\"\n" +
            "  ovscoreText \"You scored: 0\"\n  bestovText \"Best Score: 0\"", output);
        Assert.Contains("best=0", player.Saved);
    }

    [Fact]
    public void MomLeavesWhenNoPanelIsOpen()
    {
        string output = new Player().Play(With(Game, new[] { "wait 30.5", "click countItem", "wait 1", "click closeBtn", "wait 1.5",
            "show mom", "wait 2", "show mom", "show timecount" }));
        Assert.Contains("sound warnsd\nsound clicksd\nmom\n  picture\nmom\ntimecount\n  clock\n  timeText \"02:25\"", output);
        Assert.DoesNotContain("angrysd", output);
        Assert.True(Host.Find("countItem").GetComponent<Button>().enabled);
    }
}

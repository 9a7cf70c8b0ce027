/*
 * Completes missions by their click sequences from Player and MissionTests, then checks the
 * sounds, saved prefs and achievement entries that follow. The count mission needs ten clicks of
 * countBtn. Winning takes all seven missions, each closed before the next.
 */
using Xunit;
using static MissionTests;
using static Player;

public class WinTests
{
    static readonly string[] Count = Repeat(10, "click countBtn");

    [Fact]
    public void TenCountsCompleteTheCountMissionAndItsAchievement()
    {
        var player = new Player();
        string output = player.Play(With(Game, new[] { "click countItem", "show countText" }, Count, new[] { "show countUI" }));
        Assert.Contains("countText \"10\"", output);
        // Reaching ten clears the mission and sets countText back to 0.
        Assert.Contains("sound popsd\nsound clearsd\nsound achivesd\ncountUI\n  content\n    countText \"0\"", output);
        Done("countItem");
        // A second Play is a new start with the same prefs, so the unlocked achievement must come
        // from saved data.
        string menu = player.Play("wait 2.1", "click achiveBtn", "show count");
        Assert.DoesNotContain("lock", menu);
    }

    [Fact]
    public void AllSevenMissionsWinTheGame()
    {
        // The run starts with a saved best of 100, and afterwards the best shown and saved must
        // equal the final score.
        var player = new Player("best=100");
        string close = "click closeBtn";
        string output = player.Play(With(Game, new[] { "click countItem" }, Count, new[] { close }, Bom, new[] { close }, Fire,
            new[] { close }, Blow, new[] { close }, Pour, new[] { close }, Make, new[] { close }, Foto, new[] { close, "wait 1.9", "show winUI",
            "wait 0.6", "show winUI" }));
        Assert.Contains("no active winUI\nsound winsd\nwinUI\n  winText \"Sarah had her own Happy New Year Eve. She also helped her family " +
            "have a lot of fun. Great Girl!\"\n  winscoreText \"Points: ", output);
        Assert.Contains("\n  fireworks\n    burst", output);
        Assert.DoesNotContain("warnsd", output);
        string score = Host.Find("scoreText").GetComponent<TMPro.TextMeshProUGUI>().text;
        Assert.Contains("bestwinscoreText \"Best Points: " + score + "\"", output);
        Assert.Contains("best=" + score, player.Saved);
        Assert.Contains("complete=1", player.Saved);
        Assert.DoesNotContain("lock", player.Play("wait 2.1", "click achiveBtn", "show complete"));
    }
}

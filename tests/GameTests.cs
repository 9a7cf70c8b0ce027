/*
 * Tests the game scene end to end by feeding Player a script of waits, clicks, key presses and
 * shows, then matching the text it prints: sound lines, scene loads, URLs and indented object
 * trees. Most scripts start with the Game commands joined through With, and after the run the
 * checks read either that text or live components reached through Host.Find. Clock times are
 * compared as the printed mm:ss strings, in the order they were shown.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class GameTests
{
    /// <summary>
    /// Captures the five characters quoted after timeText, so a printed line with timeText "02:58"
    /// yields "02:58"; the readings keep their print order.
    /// </summary>
    static string[] Clock(string output) => Regex.Matches(output, "timeText \"(..:..)\"").Select(m => m.Groups[1].Value).ToArray();

    [Fact]
    public void ClockStartsOneSecondAfterLoadAndCountsDown()
    {
        string output = new Player().Play(With(Game, new[] { "wait 0.8", "show timecount", "wait 1.2", "show timecount" }));
        // At 0.8 s the clock still reads 03:00, and at 2.0 s two seconds are gone (180 − 2 = 178
        // s, 02:58), which fits ticks at 1 s and 2 s.
        Assert.Equal(new[] { "03:00", "02:58" }, Clock(output));
    }

    [Fact]
    public void TimeOutClosesPanelsAndShowsGameOverWithTheBestScoreKept()
    {
        var player = new Player("best=500");
        // The waits add up to 165 + 16.5 = 181.5 s, past the three-minute clock that started at 1
        // s, with the bom panel opened just before the time runs out.
        string output = player.Play(With(Game, new[] { "wait 165", "click bomItem", "wait 16.5", "show canvas2", "show overUI",
            "wait 4", "show overUI" }));
        // At time-out canvas2 prints with no children and overUI is not active yet; the show four
        // seconds later gives the texts checked below.
        Assert.Contains("canvas2\nno active overUI\n", output);
        Assert.True(Host.Find("girl").GetComponent<Animator>().GetBool("caught"));
        // Every item button is disabled after the time-out, so no mission can be started.
        Assert.All(Host.Find("itemPanel").GetComponentsInChildren<Button>(), b => Assert.False(b.enabled));
        Assert.Contains("sound oversd", output);
        Assert.Contains("overText \"Sarah can't complete all missions on time!\"\n  ovscoreText \"You scored: 0\"\n  bestovText \"Best Score: 500\"", output);
        // A score of 0 leaves the seeded best of 500 in the saved prefs.
        Assert.Contains("best=500", player.Saved);
        // Waiting 200 s must leave the clock at 00:00, not below it.
        Assert.Equal("00:00", Clock(player.Play(With(Game, new[] { "wait 200", "show timecount" })))[0]);
    }

    [Fact]
    public void PauseStopsTheClockAndResumeRunsIt()
    {
        string output = new Player().Play(With(Game, new[] { "wait 1", "click pauseBtn", "show pauseUI", "show timecount", "wait 2",
            "show timecount", "click resumeBtn", "wait 2", "show timecount", "click pauseBtn", "click pauseHomeBtn", "wait 0.9",
            "show timecount", "wait 0.2" }));
        Assert.Contains("pauseUI\n  resumeBtn\n  pauseHomeBtn", output);
        string[] clock = Clock(output);
        // The first two readings are 2 s apart while paused and must match, and the third, taken
        // after 2 s of resumed play, must differ.
        Assert.Equal(clock[0], clock[1]);
        Assert.NotEqual(clock[1], clock[2]);
        Assert.EndsWith("scene MenuScene\n", output);
        // Home loads the menu only after a delay: timecount still prints at 0.9 s after the last
        // click sound, and the scene line ends the output 0.2 s later.
        Assert.Contains("timecount", output.Split("sound clicksd").Last());
    }

    [Fact]
    public void EscapeShowsTheExitDialogOnlyWithNoPanelOpen()
    {
        string output = new Player().Play(With(Game, new[] { "key escape", "show exitUI", "click exitNoBtn", "click countItem",
            "key escape", "show exitUI", "click closeBtn", "key escape", "click exitYesBtn", "wait 0.9", "show timecount", "wait 0.2" }));
        Assert.Contains("exitUI\n  exitYesBtn\n  exitNoBtn", output);
        // With the count panel open, escape must leave the exit dialog shut.
        Assert.Contains("no active exitUI", output);
        Assert.Contains("timecount", output.Split("sound clicksd").Last());
        Assert.EndsWith("scene MenuScene\n", output);
    }

    [Fact]
    public void SoundButtonMutesEverySoundUntilClickedAgainAcrossGames()
    {
        string output = new Player().Play(With(Game, new[] { "click soundBtn", "click pauseBtn", "click pauseHomeBtn", "wait 1.1",
            "click startBtn", "click playBtn", "wait 1.1", "show soundBtn", "click countItem", "click soundBtn", "click closeBtn" }));
        string muted = output.Substring(output.IndexOf("scene GameScene"));
        // Anchored at both ends, this shows that no sound plays across the trip to the menu and
        // back, the button still shows on in the new game, and exactly one click sound follows the
        // unmuting.
        Assert.Matches("^scene GameScene\nscene MenuScene\nscene GameScene\nsoundBtn on\nsound clicksd\n$", muted);
    }

    [Fact]
    public void GuideOpensAndClosingItRunsTheClock()
    {
        string output = new Player().Play(With(Game, new[] { "click guideBtn", "show canvas2", "click closeGuideBtn", "show canvas2",
            "wait 2", "show timecount" }));
        Assert.Contains("canvas2\n  guide(Clone)\n    page\n", output);
        Assert.Contains("sound clicksd\ncanvas2\ntimecount", output);
        // This reads 02:57 after only 2 s, a second lower than the 02:58 a plain start shows at
        // the same time.
        Assert.Equal("02:57", Clock(output)[0]);
    }

    [Fact]
    public void GameOverLinksOpenStorePagesAndHomeGoesToTheMenu()
    {
        string output = new Player().Play(With(Game, new[] { "click countItem", "wait 38", "click moreGameBtn", "click rateBtn",
            "click overHomeBtn", "wait 1.1" }));
        // Anchored at the end: both store links in order, then the home click sound and the menu
        // load.
        Assert.Matches("url https://play.google.com/store/apps/details\\?id=com.example.moregames\n" +
            "url https://play.google.com/store/apps/details\\?id=com.example.newyeargame\nsound clicksd\nscene MenuScene\n$", output);
    }

    [Fact]
    public void DecorationsRunOnTheirOwn()
    {
        string output = new Player().Play("wait 2.6", "show fireworks");
        Assert.Contains("fireworks\n  burst", output);
        // A plain Play without the Game script: after 2.6 s fireworks holds a burst child and the
        // snow texture has scrolled.
        Assert.True(Host.Find("snow").GetComponent<RawImage>().uvRect.y > 0);
        bool posed = false;
        // The pose is only checked after up to ten fresh one-second games, and the test fails only
        // if none of them sets smile, fone or blow.
        for (int i = 0; i < 10 && !posed; i++)
        {
            new Player().Play(With(Game, new[] { "wait 1" }));
            Animator girl = Host.Find("girl").GetComponent<Animator>();
            posed = girl.GetBool("smile") || girl.GetBool("fone") || girl.GetBool("blow");
        }
        Assert.True(posed);
    }
}

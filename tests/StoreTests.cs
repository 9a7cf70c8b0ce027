/*
 * Checks the store shown in settings, the no-ads and restore buttons, and the game-over
 * interstitial ad. A purchase started from the settings button is declined, so ads go on.
 * Store.Instance.Pay makes the purchase succeed and writes noads=1, which the next Play start
 * reads. Each game over here comes from opening the count panel and waiting until the mom catches
 * Sarah.
 */
using UnityEngine.Purchasing;
using Xunit;
using static Player;

public class StoreTests
{
    /// <summary>
    /// Goes home from game over, enters GameScene again and is caught a second time, so it can
    /// follow another game over.
    /// </summary>
    static readonly string[] CaughtAgain = { "click overHomeBtn", "wait 1.1", "click startBtn", "click playBtn", "wait 1.1",
        "click countItem", "wait 38" };

    [Fact]
    public void SettingsShowTheStorePrice()
    {
        string output = new Player().Play("wait 2.1", "click moreBtn", "show setUI", "click closeSetBtn", "show menu");
        Assert.Contains("setUI\n  adprice \"$0.99\"\n  noadsBtn\n  restoreBtn\n  closeSetBtn\n", output);
        // An indented setUI line would mean the menu still lists it as an active child after
        // closing.
        Assert.DoesNotContain("  setUI", output);
    }

    [Fact]
    public void NoAdsPurchaseIsAnsweredUnpaidAndAdsKeepShowing()
    {
        var player = new Player();
        string output = player.Play(With(new[] { "wait 2.1", "click moreBtn", "click noadsBtn", "click closeSetBtn" }, Game,
            new[] { "click countItem", "wait 38" }));
        Assert.Contains("log OnPurchaseFailed: FAIL. Product: '" + Purchaser.NOADS + "', PurchaseFailureReason: PaymentDeclined", output);
        Assert.DoesNotContain("noads", player.Saved);
        Assert.Contains("\nad gameover-interstitial\n", output);
    }

    [Fact]
    public void PaidNoAdsRemovesAdsFromTheNextStart()
    {
        var player = new Player();
        // The second Play is a new start, so it must pick up the noads pref that Pay saved.
        player.Play("wait 2.1");
        Store.Instance.Pay(Purchaser.NOADS);
        Assert.Contains("noads=1", player.Saved);
        string output = player.Play(With(Game, new[] { "click countItem", "wait 38", "show overUI" }));
        Assert.Contains("Sarah has been caught", output);
        Assert.DoesNotContain("\nad ", output);
    }

    [Fact]
    public void RestoreIsNotSupportedOnAndroid()
    {
        Assert.Contains("log RestorePurchases FAIL. Not supported on this platform. Current = Android",
            new Player().Play("wait 2.1", "click moreBtn", "click restoreBtn"));
    }

    [Fact]
    public void GameOverShowsTheLoadedAdElseLoadsAnother()
    {
        string output = new Player().Play(With(Game, new[] { "click countItem", "wait 38" }, CaughtAgain, CaughtAgain));
        // Three game overs split the output into four parts: the ad follows the first and third
        // game over but not the second.
        string[] overs = output.Split("sound oversd");
        Assert.Equal(4, overs.Length);
        Assert.StartsWith("\nad gameover-interstitial\n", overs[1]);
        Assert.DoesNotContain("\nad ", overs[2]);
        Assert.StartsWith("\nad gameover-interstitial\n", overs[3]);
    }
}

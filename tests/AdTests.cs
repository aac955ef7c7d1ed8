/*
 * Checks the ad calls the game makes, read from the player's log: banner and native ads around a
 * level's end, an interstitial after red packets are skipped twice, and the splash on resume after
 * a long pause. EndTests.Solve plays each level by tips, and the red packet's img_close skips it.
 * Game.Logged polls up to five seconds because the log is read on its own thread.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

public class AdTests
{
    const string Red = "ViewRed(Clone)/";
    const string End = "ViewEnd(Clone)/";

    /// <summary>
    /// Counts literal occurrences in the whole log so far; Regex.Escape keeps dots or brackets in
    /// text from acting as a pattern.
    /// </summary>
    static int Count(Game game, string text) => Regex.Matches(game.Log, Regex.Escape(text)).Count;

    [Fact]
    public void LevelsShowBannerAndNativeAndTwoSkippedRedPacketsBringAnInterstitial()
    {
        using (Game game = new Game(Game.SaveWith(("GameLv", 3), ("Tip", 30), ("redAdCount", 1))))
        {
            EndTests.Solve(game);
            Assert.True(game.Logged("ATBannerAd YOUR_BANNER_PLACEMENT_ID shown at 0,1217 size 750x117"));
            game.Do("click " + Red + "node_sealed/img_close", "wait 1.5");
            Assert.True(game.Logged("ATNativeAd YOUR_NATIVE_PLACEMENT_ID shown at 50,751 size 650x717"));
            game.Do("click " + End + "node/btn_next", "wait 0.5");
            Assert.True(game.Logged("ATBannerAd YOUR_BANNER_PLACEMENT_ID shown again"));
            // After only one skipped packet no interstitial has shown.
            Assert.DoesNotContain("ATInterstitialAd shows", game.Log);

            EndTests.Solve(game);
            // Second level: skip again, close the event panel the end view shows at this level,
            // then go back home; this second skip brings the interstitial.
            game.Do("click " + Red + "node_sealed/img_close", "wait 1.5", "click " + End + "NodeEvent/node/btn_close", "click " + End + "node/btn_back", "wait 0.5");
            Assert.True(game.Logged("ATInterstitialAd shows YOUR_INTER_PLACEMENT_ID"));
            Assert.True(game.Logged("Developer onInterstitialAdClose"));
            Assert.Contains("ViewHome(Clone)/node_bottom/btn_level [button]", game.Show());
        }
    }

    [Fact]
    public void WatchedRedAdResetsTheSkipsSoLeavingShowsNoInterstitial()
    {
        using (Game game = new Game(Game.SaveWith(("GameLv", 3), ("Tip", 30), ("redAdCount", 1))))
        {
            EndTests.Solve(game);
            game.Do("click " + Red + "node_sealed/img_close", "wait 1.5", "click " + End + "node/btn_next", "wait 0.5");
            // Opening a packet from the level's red button plays the one rewarded video, which the
            // test expects to clear the count of skips.
            game.Do("click ViewLevel(Clone)/NodeRedBtn", "click " + Red + "node_sealed/img_open", "wait 0.5", "click " + Red + "node_open/img_close");
            EndTests.Solve(game);
            game.Do("click " + Red + "node_sealed/img_close", "wait 1.5", "click " + End + "NodeEvent/node/btn_close", "click " + End + "node/btn_back", "wait 0.5");
            Assert.Contains("ViewHome(Clone)/node_bottom/btn_level [button]", game.Show());
            Assert.Equal(1, Count(game, "ATRewardedVideo plays"));
            Assert.DoesNotContain("onRewardedVideoAdPlayFail", game.Log);
            Assert.DoesNotContain("ATInterstitialAd shows", game.Log);
        }
    }

    [Fact]
    public void PausePingsTheServerAndResumeAfterTenSecondsShowsTheSplashUnlessAnAdPlayed()
    {
        int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // Energy_FullTime is set from the real Unix clock, 19 × 300 = 5700 seconds ahead, and Coin
        // 4321 lets the ping be found by its gold field.
        using (Game game = new Game(Game.SaveWith(("GameLv", 3), ("Coin", 4321), ("Energy_FullTime", now + 19 * 300))))
        {
            game.Do("wait 0.5", "pause");
            // The ping reaches the server process, whose output is gathered apart from the
            // player's log, so this polls it for up to five seconds.
            Assert.True(System.Threading.SpinWait.SpinUntil(() => Game.ServerLog.Contains("&gold=4321&level=3&"), 5000));
            game.Do("wait 11", "resume");
            Assert.True(game.Logged("currentActivity.kaiping()"));
            // A five-second pause is too short to bring the splash.
            game.Do("pause", "wait 5", "resume");
            // This pause follows a watched energy ad, which keeps the next splash from showing
            // though the pause lasts eleven seconds.
            game.Do("click ViewHome(Clone)/NodeRes/node_energy", "click ViewAddEnergy(Clone)/node/btn_ad", "wait 0.5", "pause", "wait 11", "resume");
            Assert.True(game.Logged("BrabevoEventADS(0, 2, AddEnergy)"));
            game.Do("pause", "wait 11", "resume");
            // Four resumes log four foreground entries, but only the first and the last long pause
            // show the splash, two in all.
            Assert.True(System.Threading.SpinWait.SpinUntil(() => Count(game, "进入前台") == 4, 2000));
            Assert.Equal(2, Count(game, "currentActivity.kaiping()"));
        }
    }
}

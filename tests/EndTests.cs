/*
 * Plays whole levels by tips and checks what follows: the red packet, the end view with coins,
 * idioms, promotion progress and events, the idiom page fetched from the server, energy running
 * out and the wallet. Solve is shared with AdTests and leaves the sealed packet on screen; each
 * test then taps img_close to skip it or img_open to open it. A save with GameLv N plays level
 * N+1, as the end view's level text shows, and Tip supplies the tips Solve spends.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

public class EndTests
{
    const string Red = "ViewRed(Clone)/";
    const string End = "ViewEnd(Clone)/";
    /// <summary>
    /// The space in "Scroll View" is fine, as the player's click takes the rest of the line as the
    /// path.
    /// </summary>
    const string Cells = End + "node/Scroll View/Viewport/Content/";

    /// <summary>Enters the level from home and fills it by tips (the save holds them) until the red packet shows.</summary>
    public static string Solve(Game game)
    {
        // Half a second for the level view to come up before the first tip.
        game.Do("click ViewHome(Clone)/node_bottom/btn_level", "wait 0.5");
        string shown = "";
        // At most 30 tips, each followed by 0.3 seconds, stopping once the sealed packet's open
        // button shows; if it never shows, the last Show is returned and the caller's later checks
        // fail.
        for (int i = 0; i < 30 && !shown.Contains(Red + "node_sealed/img_open"); i++)
        {
            shown = game.After("click ViewLevel(Clone)/btn_tips", "wait 0.3");
        }
        return shown;
    }

    [Fact]
    public void LevelEndPaysCoinsListsIdiomsExplainsOneAndGoesOn()
    {
        using (Game game = new Game(Game.SaveWith(("GameLv", 3), ("Tip", 30), ("redAdCount", 1))))
        {
            Solve(game);
            // Skipping the packet leads to the end view within 1.5 seconds.
            string shown = game.After("click " + Red + "node_sealed/img_close", "wait 1.5");
            Assert.Contains(End + "node/text_lv = 第4关", shown);
            Assert.Contains(End + "node/text_tip = 还差1关可以晋升", shown);
            Assert.Contains(End + "node/img_barbg/text_bar1 = 第5关", shown);
            Assert.Contains(Cells + "Cell_idiomInfo(Clone)/text_idiom = 一日千里", shown);
            // The second idiom cell has the first one's name, so Show writes it with #1.
            Assert.Contains(Cells + "Cell_idiomInfo(Clone)#1/text_idiom = 千钧一发", shown);
            // The coin count is 8 after this level; the next test reaches 16 after two.
            Assert.Contains(End + "NodeRes/node_coin/text_coinCount = 8", shown);

            game.Do("click " + Cells + "Cell_idiomInfo(Clone)");
            // The idiom text comes from the web server in real time, so Until lets game time pass
            // until the description shows.
            shown = game.Until("ViewIdiom(Clone)/text_desc");
            Assert.Contains("ViewIdiom(Clone)/node_char/img0/text_pinyin = yī", shown);
            Assert.Contains("ViewIdiom(Clone)/node_char/img3/text_wenzi = 里", shown);
            // Show writes a newline as a backslash and n, hence the escape in the expected text.
            Assert.Contains("ViewIdiom(Clone)/text_desc = 原指马跑得很快，后形容进展极快。\\n《庄子·秋水》", shown);

            shown = game.After("click ViewIdiom(Clone)/btn_close", "click " + End + "node/btn_next", "wait 0.5");
            Assert.Contains("ViewLevel(Clone)/node_top/text_lv = 第5关", shown);
            // Starting level 5 leaves 18 energy.
            Assert.Contains("ViewLevel(Clone)/NodeRes/node_energy/text_energyCount = 18", shown);
            Assert.DoesNotContain(End, shown);
        }
    }

    [Fact]
    public void ReachedEventLeadsHomeAndTheNextLevelCountsAndNextWithoutEnergyAsksForEnergy()
    {
        int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // Energy_FullTime is 18 × 300 = 5400 seconds after the real clock's now; with it, the
        // second level's next asks for energy, as checked below.
        using (Game game = new Game(Game.SaveWith(("GameLv", 4), ("Tip", 30), ("redAdCount", 1), ("Energy_FullTime", now + 18 * 300))))
        {
            Solve(game);
            string shown = game.After("click " + Red + "node_sealed/img_close", "wait 1.5");
            Assert.Contains(End + "NodeEvent/node/text_tip = 返回首页可以晋升", shown);
            Assert.Contains(End + "node/btn_back/img_back/text_back = 可晋升", shown);

            // Confirming the event leads home, so Solve can start the next level from there.
            game.Do("click " + End + "NodeEvent/node/btn_confirm");
            Solve(game);
            shown = game.After("click " + Red + "node_sealed/img_close", "wait 1.5");
            Assert.Contains(End + "node/text_lv = 第6关", shown);
            // Two levels at 8 coins each give 16.
            Assert.Contains(End + "NodeRes/node_coin/text_coinCount = 16", shown);
            Assert.DoesNotContain(End + "NodeEvent", shown);

            shown = game.After("click " + End + "node/btn_next", "wait 0.5");
            Assert.Contains("ViewAddEnergy(Clone)/node/btn_ad [button]", shown);
            // ViewAddEnergy opens instead of the level.
            Assert.DoesNotContain("ViewLevel(Clone)/node_top", shown);
        }
        // A dianjiang event grants a draw on the spot instead of the panel.
        using (Game game = new Game(Game.SaveWith(("GameLv", 2), ("Tip", 30), ("redAdCount", 1))))
        {
            Solve(game);
            // After two seconds the end view shows level 3 with no event panel, and the log must
            // hold the dianjiang armature.
            string shown = game.After("click " + Red + "node_sealed/img_close", "wait 2");
            Assert.Contains(End + "node/text_lv = 第3关", shown);
            Assert.DoesNotContain(End + "NodeEvent", shown);
            Assert.True(game.Logged("Armature dianjiang_end plays Sprite"));
        }
    }

    [Fact]
    public void IdiomTapWithTheServerDownShowsNetworkTipAndTheGameGoesOn()
    {
        // withServer false points the player at port 9 on loopback, so web requests fail; Game's
        // constructor stops waiting on the config failure line.
        using (Game game = new Game(Game.SaveWith(("GameLv", 3), ("Tip", 30), ("redAdCount", 1)), withServer: false))
        {
            Solve(game);
            game.Do("click " + Red + "node_sealed/img_close", "wait 1.5", "click " + Cells + "Cell_idiomInfo(Clone)#1");
            // Until waits for the tip; the idiom page stays without pinyin, yet closing it and
            // going on still works.
            string shown = game.Until("UITip/text_show = 网络异常");
            Assert.Contains("UITip/text_show = 网络异常", shown);
            Assert.DoesNotContain("text_pinyin", shown);
            shown = game.After("click ViewIdiom(Clone)/btn_close", "click " + End + "node/btn_next", "wait 0.5");
            Assert.Contains("ViewLevel(Clone)/node_top/text_lv = 第5关", shown);
        }
    }

    [Fact]
    public void FirstRedPacketOpensFreeClaimsAgainByAdAndWithdrawGoesToWallet()
    {
        // No redAdCount here, so the first packet opens without an ad.
        using (Game game = new Game(Game.SaveWith(("GameLv", 3), ("Tip", 30))))
        {
            Solve(game);
            string shown = game.After("click " + Red + "node_sealed/img_open");
            // The amount is taken as shown, digits and dots before 元.
            string first = Regex.Match(shown, Regex.Escape(Red) + @"node_open/text_red = ([\d.]+)元").Groups[1].Value;
            Assert.NotEqual("0", first);
            Assert.Contains(Red + "node_open/text_red_cur = " + first + "元", shown);
            Assert.Contains("ViewLevel(Clone)/NodeRedBtn/img_money/text_red = " + first + "元", shown);
            Assert.DoesNotContain("ATRewardedVideo plays", game.Log);

            shown = game.After("click " + Red + "node_open/btn_cliamAgain", "wait 0.5");
            string total = Regex.Match(shown, Regex.Escape(Red) + @"node_open/text_red = ([\d.]+)元").Groups[1].Value;
            string again = Regex.Match(shown, Regex.Escape(Red) + @"node_open/text_red_cur = ([\d.]+)元").Groups[1].Value;
            Assert.True(game.Logged("ATRewardedVideo plays"));
            // Compared as decimals, so 0.3 + 0.25 = 0.55 holds however many decimals each text
            // shows.
            Assert.Equal(decimal.Parse(first) + decimal.Parse(again), decimal.Parse(total));

            shown = game.After("click " + Red + "node_open/btn_tixian");
            // The wallet shows the total without the 元 suffix.
            Assert.Contains("ViewWallet(Clone)/node_top/text_red_count = " + total, shown);
            Assert.DoesNotContain(Red, shown);
            shown = game.After("click ViewWallet(Clone)/btn_claim", "click ViewWallet(Clone)/node_top/btn_img_txjilu");
            // The withdraw claim is refused for the balance, and the record page is empty.
            Assert.Contains("UITip/text_show = 您的余额不足", shown);
            Assert.Contains("ViewTiXianJiLu(Clone)/panel/node_empty/text_01 = 哎呀，还没有相关数据哟~", shown);

            shown = game.After("click ViewTiXianJiLu(Clone)/panel/btn_img_close", "click ViewWallet(Clone)/node_top/btn_img_close");
            // Closing the record page and the wallet returns to the end view.
            Assert.Contains(End + "node/text_lv = 第4关", shown);
            Assert.DoesNotContain("ViewWallet(Clone)/node_top", shown);
        }
    }

    [Fact]
    public void LaterRedPacketOpensThroughItsAdTheButtonShowsTheBalanceAndTheWalletLeadsBack()
    {
        // Red 1234 in the save is expected to read as 12.34元.
        using (Game game = new Game(Game.SaveWith(("GameLv", 3), ("Red", 1234), ("redAdCount", 1))))
        {
            string shown = game.After("click ViewHome(Clone)/node_bottom/btn_level", "wait 0.5", "click ViewLevel(Clone)/NodeRedBtn");
            // Before this packet is opened, the level's red button shows no balance.
            Assert.DoesNotContain("NodeRedBtn/img_money", shown);
            Assert.Contains(Red + "node_sealed/img_open [button]", shown);
            shown = game.After("click " + Red + "node_sealed/img_open");
            string cur = Regex.Match(shown, Regex.Escape(Red) + @"node_open/text_red_cur = ([\d.]+)元").Groups[1].Value;
            // The expected total is 12.34 plus the packet, with at most two decimals: a packet of
            // 0.5 gives 12.84元.
            Assert.Contains(Red + "node_open/text_red = " + (12.34m + decimal.Parse(cur)).ToString("0.##") + "元", shown);
            Assert.True(game.Logged("ATRewardedVideo plays"));

            // Once opened, the button shows the balance and reopens the packet open.
            shown = game.After("click " + Red + "node_open/img_close", "click ViewLevel(Clone)/NodeRedBtn");
            Assert.Contains("ViewLevel(Clone)/NodeRedBtn/img_money/text_red = " + (12.34m + decimal.Parse(cur)).ToString("0.##") + "元", shown);
            Assert.DoesNotContain(Red + "node_sealed", shown);

            // Withdraw, close the wallet, then close the packet to get back to level 4.
            shown = game.After("click " + Red + "node_open/btn_tixian", "click ViewWallet(Clone)/node_top/btn_img_close", "click " + Red + "node_open/img_close");
            Assert.Contains("ViewLevel(Clone)/node_top/text_lv = 第4关", shown);
            Assert.DoesNotContain("ViewWallet(Clone)/node_top", shown);
        }
    }
}

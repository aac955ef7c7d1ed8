/*
 * Drives the lucky-spin view of a Game started from a save, using scripted clicks and waits, then
 * checks the text that Show returns for remaining spins, red-packet amounts and rewards. The first
 * test makes two spins in one session. The second builds saves around today's date stamp to check
 * the second-day packet and the refusal once no spins are left.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

public class LuckyTests
{
    /// <summary>
    /// Path prefix of the lucky view's nodes, joined to child names in each click and assertion.
    /// </summary>
    const string Lucky = "ViewLucky(Clone)/";

    [Fact]
    public void FirstSpinOfTheFirstDayGivesARedPacketAndTheNextCoinsOrTips()
    {
        using (Game game = new Game(Game.SaveWith(("GameLv", 20), ("Coin", 500))))
        {
            game.Do("click ViewHome(Clone)/node_top/btn_lucky");
            Assert.Contains(Lucky + "text_count = 剩余次数：10/10", game.Show());
            // The wait lets the spin finish before the dump is read; one spin moves the count from
            // 10/10 to 9/10.
            game.Do("click " + Lucky + "btn_confirm", "wait 4");
            string shown = game.Show();
            Assert.Contains(Lucky + "text_count = 剩余次数：9/10", shown);
            Assert.Contains("ViewRed(Clone)/node_open/text_red_cur = 0.46元", shown);
            Assert.Contains("NodeRes/node_red/text_redCount = 0.46元", shown);
            game.Do("click ViewRed(Clone)/node_open/img_close", "click " + Lucky + "btn_confirm", "wait 4");
            shown = game.Show();
            Assert.Contains(Lucky + "text_count = 剩余次数：8/10", shown);
            // Group 1 is the reward kind (coins or tips) and group 2 its amount, so one assertion
            // covers either outcome.
            Match reward = Regex.Match(shown, @"ViewLuckyConfirm\(Clone\)/node/text_count = (元宝|提示)x(\d+)");
            Assert.True(reward.Success, shown);
            int count = int.Parse(reward.Groups[2].Value);
            // A coin reward is checked against the seeded 500; for example 元宝x30 must show 530.
            if (reward.Groups[1].Value == "元宝")
                Assert.Contains("NodeRes/node_coin/text_coinCount = " + (500 + count), shown);
            // The tip count is only shown in the guess view, so the test goes there before
            // checking a tip reward.
            game.Do("click ViewLuckyConfirm(Clone)/node/btn_confirm", "click " + Lucky + "btn_close", "click ViewHome(Clone)/node_bottom/btn_guess");
            if (reward.Groups[1].Value == "提示")
                Assert.Contains("ViewLevelGuess(Clone)/btn_tips/node/text_tipCount = " + count, game.Show());
        }
    }

    [Fact]
    public void SecondLoginDayFirstSpinGivesTheBigPacketAndNoSpinIsLeftAfterTheDailyTen()
    {
        // The date as a yyyyMMdd number, used to set DT_LastLogin relative to today.
        int today = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
        // The second login day, counted on its first start and read again on a restart that day.
        foreach (string save in new[] { Game.SaveWith(("GameLv", 20), ("DT_LastLogin", today - 1), ("Count_sumLogin", 1)),
            Game.SaveWith(("GameLv", 20), ("DT_LastLogin", today), ("todayLuckyCount", 10), ("Count_sumLogin", 2)) })
            using (Game game = new Game(save))
            {
                game.Do("click ViewHome(Clone)/node_top/btn_lucky", "click " + Lucky + "btn_confirm", "wait 4");
                Assert.Contains("ViewRed(Clone)/node_open/text_red_cur = 1.04元", game.Show());
            }
        // With today's login and todayLuckyCount at 0, the view shows 0/10 and confirming raises
        // the used-up tip instead of a spin.
        using (Game game = new Game(Game.SaveWith(("GameLv", 20), ("DT_LastLogin", today), ("todayLuckyCount", 0))))
        {
            game.Do("click ViewHome(Clone)/node_top/btn_lucky", "click " + Lucky + "btn_confirm", "wait 1");
            string shown = game.Show();
            Assert.Contains(Lucky + "text_count = 剩余次数：0/10", shown);
            Assert.Contains("UITip/text_show = 今日次数已用尽", shown);
        }
    }
}

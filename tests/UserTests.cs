/*
 * Tests energy and coins: a level entry spends energy, energy refills over time, a refill can be
 * bought with coins or an ad, and these values carry over a restart through save strings.
 * Energy_FullTime is seeded with In to set how far energy starts from full.
 */
using System;
using Xunit;

public class UserTests
{
    const string Home = "ViewHome(Clone)/";
    const string Energy = "NodeRes/node_energy/text_energy";
    const string AddEnergy = "ViewAddEnergy(Clone)/node/";

    /// <summary>The Unix time seconds from now, as UserMgr stores Energy_FullTime.</summary>
    static int In(int seconds) => (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + seconds;

    [Fact]
    public void EnergyIsSpentOnALevelAndComesBackWithTime()
    {
        using (Game game = new Game(Game.SaveWith(("GameLv", 12))))
        {
            // Entering a level spends one energy, taking the seeded full 20 to 19.
            string shown = game.Do("click " + Home + "node_bottom/btn_level", "show");
            Assert.Contains("ViewLevel(Clone)/" + Energy + "Count = 19", shown);
            shown = game.Do("click ViewLevel(Clone)/btn_back", "wait 100", "show");
            Assert.Contains(Home + Energy + "Count = 19", shown);
            // After 100 s the timer reads 03:19 or 03:20, allowing for a second of drift; 200 s
            // more brings energy back to 20.
            Assert.Matches(@"text_energyTime = 03:(19|20)\n", shown);
            shown = game.Do("wait 200", "show");
            Assert.Contains(Home + Energy + "Count = 20", shown);
            Assert.Contains(Home + Energy + "Time = 已满", shown);
        }
    }

    [Fact]
    public void AddEnergyFillsForCoinsOrAnAdAndRefusesWhenFullOrPoor()
    {
        // A full time 6000 s ahead gives zero energy, so the level button opens the add-energy
        // view instead of the level.
        using (Game game = new Game(Game.SaveWith(("GameLv", 12), ("Coin", 650), ("Energy_FullTime", In(6000)))))
        {
            string shown = game.Do("click " + Home + "node_bottom/btn_level", "show");
            Assert.Contains(Home + Energy + "Count = 0", shown);
            Assert.DoesNotContain("ViewLevel(Clone)", shown);
            // A coin refill fills energy to 20 and costs 300: 650 goes to 350.
            shown = game.Do("click " + AddEnergy + "btn_coin", "show");
            Assert.Contains(Home + Energy + "Count = 20", shown);
            Assert.Contains(Home + "NodeRes/node_coin/text_coinCount = 350", shown);
            // When energy is already full, buying again leaves the coins at 350.
            shown = game.Do("click " + Home + "NodeRes/node_energy", "click " + AddEnergy + "btn_coin", "show");
            Assert.Contains(Home + "NodeRes/node_coin/text_coinCount = 350", shown);
            // One energy is spent so that the next purchase is allowed: 350 goes to 50.
            game.Do("click " + AddEnergy + "btn_close", "click " + Home + "node_bottom/btn_level", "click ViewLevel(Clone)/btn_back");
            shown = game.Do("click " + Home + "NodeRes/node_energy", "click " + AddEnergy + "btn_coin", "show");
            Assert.Contains(Home + "NodeRes/node_coin/text_coinCount = 50", shown);
            game.Do("click " + Home + "node_bottom/btn_level", "click ViewLevel(Clone)/btn_back");
            // With 50 coins the purchase is refused with a tip, and energy stays at 19.
            shown = game.Do("click " + Home + "NodeRes/node_energy", "click " + AddEnergy + "btn_coin", "show");
            Assert.Contains("UITip/text_show = 元宝不足", shown);
            Assert.Contains(Home + Energy + "Count = 19", shown);
            // An ad refill fills energy without spending coins, and the ad button no longer
            // appears.
            shown = game.Do("click " + AddEnergy + "btn_ad", "wait 0.5", "show");
            Assert.Contains(Home + Energy + "Time = 已满", shown);
            Assert.Contains(Home + "NodeRes/node_coin/text_coinCount = 50", shown);
            Assert.DoesNotContain(AddEnergy + "btn_ad [button]", shown);
        }
    }

    [Fact]
    public void CoinsEnergyAndLevelSurviveARestart()
    {
        string save;
        // This session's save string is passed to a second Game, which must show the coins, energy
        // and level reached here.
        using (Game game = new Game())
        {
            save = game.Save;
            // Re-entering the level spends one energy, and the fly node grants 4 coins.
            game.Do("click ViewLevel(Clone)/btn_back", "click " + Home + "node_bottom/btn_level",
                "click ViewLevel(Clone)/btn_back", "wait 2", "click " + Home + "node_fly/fly");
            Assert.Contains("ViewFly(Clone)/text_tip = 获得4元宝", game.Show());
            game.Do("click ViewFly(Clone)/btn_close", "type " + Home + "SelectLv 5");
        }
        using (Game game = new Game(save))
        {
            string shown = game.Show();
            Assert.Contains(Home + Energy + "Count = 19", shown);
            // The timer is still within the five minutes of one energy, allowing for the time this
            // test has taken.
            Assert.Matches(@"text_energyTime = (04:\d\d|05:00)\n", shown);
            Assert.Contains(Home + "NodeRes/node_coin/text_coinCount = 4", shown);
            Assert.Contains("ViewLevel(Clone)/node_top/text_lv = 第6关", game.Do("click " + Home + "node_bottom/btn_level", "show"));
        }
        // A full time one second in the past must load as full energy.
        using (Game game = new Game(Game.SaveWith(("GameLv", 12), ("Energy_FullTime", In(-1)))))
        {
            string shown = game.Show();
            Assert.Contains(Home + Energy + "Count = 20", shown);
            Assert.Contains(Home + Energy + "Time = 已满", shown);
        }
    }
}

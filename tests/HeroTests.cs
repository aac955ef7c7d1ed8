/*
 * Checks the hero draw view. When no draws are left, a draw can be bought with coins or an ad, and
 * a purchase with too few coins is refused. A draw reveals a hero, whose count then shows in the
 * hero list, and a completed hero appears on the home screen. The second part of the first test
 * edits the saved PlayerPrefs JSON on disk before starting a new Game, presetting the draw list
 * and the hero counts.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class HeroTests
{
    /// <summary>
    /// Prefix of the draw view's node paths.
    /// </summary>
    const string Find = "ViewFind(Clone)/node/";

    [Fact]
    public void NoDrawLeftBuysOneThenTheDrawRevealsAHeroCountedInTheHeroList()
    {
        using (Game game = new Game(Game.SaveWith(("GameLv", 20), ("Coin", 500))))
        {
            // With no draws left, pressing confirm opens ViewAddFind instead of drawing.
            game.Do("click ViewHome(Clone)/node_bottom/btn_find", "click " + Find + "btn_confirm");
            string shown = game.Show();
            Assert.Contains(Find + "text_count = 剩余点将次数：0", shown);
            Assert.Contains("ViewAddFind(Clone)/node/text_title = 次数已用完", shown);
            game.Do("click ViewAddFind(Clone)/node/btn_coin");
            shown = game.Show();
            Assert.Contains(Find + "text_count = 剩余点将次数：1", shown);
            // One draw costs 300 coins: 500 goes to 200.
            Assert.Contains("NodeRes/node_coin/text_coinCount = 200", shown);
            Assert.DoesNotContain("ViewAddFind(Clone)", shown);
            game.Do("click " + Find + "btn_confirm", "wait 2.5");
            shown = game.Show();
            Assert.Contains(Find + "text_count = 剩余点将次数：0", shown);
            // Reads the revealed hero's name; if the confirm view printed none, the group is empty
            // and NotEqual fails.
            string hero = Regex.Match(shown, @"ViewFindConfirm\(Clone\)/node/text_name = (\S+)").Groups[1].Value;
            Assert.NotEqual("", hero);
            // The reveal must have played its effect animation exactly once.
            Assert.True(game.Logged("Armature effect plays newAnimation x1"));
            game.Do("click ViewFindConfirm(Clone)/node/btn_confirm", "wait 0.5");
            shown = game.Show();
            Assert.Contains("/Cell_hero(Clone)", shown);
            // A list cell prints the name followed by count over 8, so one draw gives 1/8.
            Assert.Contains("/text_name = " + hero + "1/8", shown);
            Assert.DoesNotContain("ViewFindConfirm(Clone)", shown);
        }
        // The draw that completes a hero puts it at home, with its button, once home shows again.
        string save = Game.SaveWith(("GameLv", 20), ("Find", 1));
        // Strips the trailing braces and closes the save's last section again. It then adds
        // strings with FindRandomList [0] and a 20-entry HeroList whose first count is 7, one
        // short of the 8 total.
        File.WriteAllText(Path.Combine(save, "PlayerPrefs.json"), File.ReadAllText(Path.Combine(save, "PlayerPrefs.json")).TrimEnd('}')
            + "},\"strings\":{\"FindRandomList\":\"[0]\",\"HeroList\":\"[7" + string.Concat(Enumerable.Repeat(",0", 19)) + "]\"}}");
        using (Game game = new Game(save))
        {
            game.Do("click ViewHome(Clone)/node_bottom/btn_find", "click " + Find + "btn_confirm", "wait 2.5", "click ViewFindConfirm(Clone)/node/btn_confirm");
            // Visiting the level view and going back redraws home; the completed hero must fill
            // the first home slot with a button.
            string shown = game.After("click ViewHome(Clone)/node_bottom/btn_level", "click ViewLevel(Clone)/btn_back", "wait 0.5");
            Assert.Contains("ViewHome(Clone)/node_middle/node_hero/0/Cell_hero_home(Clone)/btn_click [button]", shown);
        }
    }

    [Fact]
    public void AddFindRefusesLessThan300CoinsGrantsADrawForAnAdAndAPressDuringTheShakeIsIgnored()
    {
        // 299 is one coin short of the 300 price.
        using (Game game = new Game(Game.SaveWith(("GameLv", 20), ("Coin", 299))))
        {
            game.Do("click ViewHome(Clone)/node_bottom/btn_find", "click " + Find + "btn_confirm", "click ViewAddFind(Clone)/node/btn_coin");
            string shown = game.Show();
            Assert.Contains("UITip/text_show = 元宝不足", shown);
            // The refused buy leaves both the coins and the draw count unchanged.
            Assert.Contains("NodeRes/node_coin/text_coinCount = 299", shown);
            Assert.Contains(Find + "text_count = 剩余点将次数：0", shown);
            // The ad path grants a draw without coins and closes the view.
            game.Do("click ViewAddFind(Clone)/node/btn_ad", "wait 0.5");
            shown = game.Show();
            Assert.Contains(Find + "text_count = 剩余点将次数：1", shown);
            Assert.DoesNotContain("ViewAddFind(Clone)", shown);
            // The first confirm spends the draw; the second lands during the shake and must
            // neither draw nor open ViewAddFind.
            game.Do("click " + Find + "btn_confirm", "click " + Find + "btn_confirm", "click " + Find + "btn_close");
            shown = game.Show();
            Assert.Contains(Find + "text_count = 剩余点将次数：0", shown);
            Assert.DoesNotContain("ViewAddFind(Clone)", shown);
        }
    }
}

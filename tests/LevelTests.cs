/*
 * Checks the idiom level mode. It covers a first start and the guided first level through the red
 * packet and end view into level two. It also covers wrong tiles with their hint, buying and using
 * tips, and a tip's effect when tiles from earlier levels sit in the pool. Tile finds answer tiles
 * by regex over the printed tree and Count counts exact text values, so every check reads printed
 * lines only.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class LevelTests
{
    /// <summary>Solves level 1 by clicking its right tiles in the order the selection moves (the guide
    /// shows only the first); returns the show once the red packet is up.</summary>
    public static string SolveFirstLevel(Game game)
    {
        // Each click rereads the show, since the remaining tiles change after every pick.
        foreach (char word in "好画点") game.Do("click " + Tile(game.Show(), word));
        // The 3 s wait covers the finish before the red packet is printed.
        return game.Do("wait 3", "show");
    }

    /// <summary>The path of the shown answer tile holding word.</summary>
    static string Tile(string shown, char word) =>
        Regex.Match(shown, @"(\S*node_answer/[^/\s]+)/text_word = " + word).Groups[1].Value;

    /// <summary>
    /// Matches only lines whose whole value is text, with or without CR, because the newline must
    /// follow text directly.
    /// </summary>
    static int Count(string shown, string text) => Regex.Matches(shown, " = " + text + "\r?\n").Count;

    [Fact]
    public void NewSaveOpensTheFirstLevelAndLaterStartsOpenHome()
    {
        // A Game without a save starts as a new player: level 1 with its guide opens, and the
        // config request shows in the server log.
        using (Game game = new Game())
        {
            string shown = game.Show();
            Assert.Contains("ViewLevel(Clone)/node_top/text_lv = 第1关", shown);
            Assert.Contains("GuideMgr/text_bg = 点击\"好\"字组成成语", shown);
            Assert.Contains("/api/cfg.php", Game.ServerLog);
        }
        // Any saved progress, here GameLv 3, opens home instead.
        using (Game game = new Game(Game.SaveWith(("GameLv", 3))))
        {
            Assert.Contains("ViewHome(Clone)/node_bottom/btn_level [button]", game.Show());
        }
    }

    [Fact]
    public void FirstLevelLeadsThroughTheRedPacketAndTheEndToLevelTwoAndIsSaved()
    {
        string save = Game.SaveWith();
        using (Game game = new Game(save))
        {
            string shown = SolveFirstLevel(game);
            Assert.DoesNotContain("GuideMgr", shown);
            // Level 1 pays 8 yuanbao, which are the 8 coins checked on level 2 and after
            // reloading.
            Assert.Contains("node_yuanbao/node/text_yuanbao_count = 8", shown);
            Assert.Contains("ViewRed(Clone)/node_sealed/img_open [button]", shown);
            shown = game.Do("click ViewRed(Clone)/node_sealed/img_open", "wait 1",
                "click ViewRed(Clone)/node_open/img_close", "wait 1", "show");
            // The end view lists the idioms, #1 being the second cell.
            Assert.Contains("Cell_idiomInfo(Clone)/text_idiom = 画龙点睛", shown);
            Assert.Contains("Cell_idiomInfo(Clone)#1/text_idiom = 叶公好龙", shown);
            shown = game.Do("click ViewEnd(Clone)/node/btn_next", "wait 1", "show");
            Assert.Contains("ViewLevel(Clone)/node_top/text_lv = 第2关", shown);
            Assert.Contains("ViewLevel(Clone)/NodeRes/node_energy/text_energyCount = 19", shown);
            Assert.Contains("ViewLevel(Clone)/NodeRes/node_coin/text_coinCount = 8", shown);
        }
        // Reopening the save checks that the coins were written.
        using (Game game = new Game(save))
        {
            Assert.Contains("ViewHome(Clone)/NodeRes/node_coin/text_coinCount = 8", game.Show());
        }
    }

    [Fact]
    public void WrongTileShowsItsHintAndItsCellGivesItBack()
    {
        using (Game game = new Game())
        {
            // Picking the wrong tile first brings the hint that a wrong character can be taken
            // back.
            game.Do("click " + Tile(game.Show(), '点'), "wait 0.5");
            string shown = game.Show();
            Assert.Contains("GuideMgr/text_bg = 点击错字可撤回", shown);
            // The cell holding the wrong character must lie under node_cell.
            string cell = Game.PathOf(shown, "点", "node");
            Assert.Contains("/node_cell/", cell);
            game.Do("click " + cell, "wait 0.5");
            shown = game.Show();
            Assert.DoesNotContain("GuideMgr", shown);
            // The taken-back cell prints no text and all three answer tiles are back.
            Assert.DoesNotContain("node_cell/Cell_word(Clone)#2/node/text_word", shown);
            Assert.Equal(3, Regex.Matches(shown, "node_answer/.*text_word = ").Count);
        }
    }

    [Fact]
    public void TipsFillCellsAndViewAddTipSellsThemFor300Coins()
    {
        // 300 coins is exactly the tip price shown, so one buy leaves 0.
        using (Game game = new Game(Game.SaveWith(("GameLv", 5), ("Coin", 300))))
        {
            string shown = game.Do("click ViewHome(Clone)/node_bottom/btn_level", "click ViewLevel(Clone)/btn_tips", "show");
            Assert.Contains("ViewAddTip(Clone)/node/btn_coin/text_coin = 300", shown);
            game.Do("click ViewAddTip(Clone)/node/btn_coin");
            shown = game.Show();
            Assert.DoesNotContain("ViewAddTip", shown);
            Assert.Contains("btn_tips/node/text_tipCount = 1", shown);
            Assert.Contains("node_coin/text_coinCount = 0", shown);
            game.Do("click ViewLevel(Clone)/btn_tips", "wait 0.5");
            shown = game.Show();
            // One tip fills one cell, leaving a single answer tile, and uses up the bought tip.
            Assert.Single(Regex.Matches(shown, "node_answer/.*text_word = "));
            Assert.DoesNotContain("text_tipCount", shown);
            // A second buy with 0 coins is refused and the coins stay 0.
            shown = game.Do("click ViewLevel(Clone)/btn_tips", "click ViewAddTip(Clone)/node/btn_coin", "show");
            Assert.Contains("UITip/text_show = 元宝不足", shown);
            Assert.Contains("node_coin/text_coinCount = 0", shown);
            // The ad button grants the tip without coins.
            game.Do("click ViewAddTip(Clone)/node/btn_ad", "wait 0.5");
            shown = game.Show();
            Assert.DoesNotContain("ViewAddTip", shown);
            Assert.Contains("btn_tips/node/text_tipCount = 1", shown);
        }
    }

    [Fact]
    public void TipTakesTheTileBackFromAWrongCellAndFillsOneCellOnly()
    {
        // Level 100's seven tiles, then level 3 and level 2 with two each, leave idle tiles in the pool.
        using (Game game = new Game(Game.SaveWith(("GameLv", 99), ("Tip", 5))))
        {
            // Typed indexes are zero-based, so 2 opens level 3 and 1 opens level 2, the level the
            // tip is tried on.
            game.Do("click ViewHome(Clone)/node_bottom/btn_level", "click ViewLevel(Clone)/btn_back",
                "type ViewHome(Clone)/SelectLv 2", "click ViewHome(Clone)/node_bottom/btn_level", "click ViewLevel(Clone)/btn_back",
                "type ViewHome(Clone)/SelectLv 1", "click ViewHome(Clone)/node_bottom/btn_level");
            // Places the character in a wrong cell first; the tip must move it so that it prints
            // only once, and the tips drop from 5 to 4.
            game.Do("click " + Tile(game.Show(), '皆'), "click ViewLevel(Clone)/btn_tips", "wait 0.5");
            string shown = game.Show();
            Assert.Contains("btn_tips/node/text_tipCount = 4", shown);
            Assert.Equal(1, Count(shown, "皆"));
            // Joins all cell characters in printed order; the right idiom must appear among them.
            Assert.Contains("草木皆兵", string.Concat(Regex.Matches(shown, "node_cell/.*text_word = (.)").Select(m => m.Groups[1].Value)));
            // Placing the last tile finishes the level, so the red packet opens.
            shown = game.Do("click " + Tile(shown, '谈'), "wait 3", "show");
            Assert.Contains("ViewRed(Clone)", shown);
        }
    }
}

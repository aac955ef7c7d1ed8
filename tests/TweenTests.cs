using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

public class TweenTests
{
    static int Coins(string shown, string view)
    {
        return int.Parse(Regex.Match(shown, Regex.Escape(view) + @"/NodeRes/node_coin/text_coinCount = (\d+)").Groups[1].Value);
    }

    [Fact]
    public void RankAnimClosesItselfAfterItsSequenceAndATipHidesAfterAboutOnePointEightSeconds()
    {
        using (Game game = new Game(Game.SaveWith(("GameLv", 5))))
        {
            game.Do("click ViewHome(Clone)/node_bottom/btn_duanan", "wait 1.5");
            Assert.Contains("UITip/text_show = 完成答题<color=#f14736>10</color>关后解锁", game.Show());
            game.Do("wait 0.4");
            Assert.DoesNotContain("UITip/", game.Show());
            game.Do("click ViewHome(Clone)/node_bottom/node_goto/img_upRank", "wait 1.2");
            Assert.True(game.Logged("Armature node_effect2 plays newAnimation x1"));
            Assert.DoesNotContain("Armature node_effect2 hidden", game.Log);
            game.Do("wait 0.6");
            Assert.True(game.Logged("Armature node_effect2 hidden"));
        }
    }

    [Fact]
    public void LevelEndsFourFlyingCoinsAddFourCoinsAnIdiom()
    {
        using (Game game = new Game())
        {
            LevelTests.SolveFirstLevel(game);
            game.Do("wait 2", "click ViewRed(Clone)/node_sealed/img_close");
            string shown = game.Show();
            int before = Coins(shown, "ViewEnd(Clone)");
            int idioms = shown.Split('\n').Count(l => l.Contains("/Cell_idiomInfo(Clone)") && l.EndsWith("[button]"));
            Assert.True(idioms > 0, shown);
            game.Do("wait 1");
            Assert.Equal(before + 4 * idioms, Coins(game.Show(), "ViewEnd(Clone)"));
        }
    }
}

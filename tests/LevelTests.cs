using System.Text.RegularExpressions;
using Xunit;

public class LevelTests
{
    /// <summary>Solves level 1 by following the guide to each right tile; returns the last show.</summary>
    public static string SolveFirstLevel(Game game)
    {
        string shown = game.Show();
        for (int i = 0; i < 3; i++)
        {
            string tile = Regex.Match(shown, "点击\"(.)\"字组成成语").Groups[1].Value;
            game.Do("click " + Game.PathOf(shown, tile, "text_word"), "wait 0.5");
            shown = game.Show();
        }
        return shown;
    }

    [Fact]
    public void NewSaveOpensTheFirstLevelAndLaterStartsOpenHome()
    {
        using (Game game = new Game())
        {
            string shown = game.Show();
            Assert.Contains("ViewLevel(Clone)/node_top/text_lv = 第1关", shown);
            Assert.Contains("点击\"", shown);
            SolveFirstLevel(game);
        }
        using (Game game = new Game(Game.SaveWith(("GameLv", 3))))
        {
            Assert.Contains("ViewHome(Clone)/node_bottom/btn_level [button]", game.Show());
        }
    }
}

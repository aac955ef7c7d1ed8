/*
 * Plays duanan rounds from home and checks the page texts: the reward for 21 right answers, the
 * stopped clock and ad revive after a wrong answer, the timeout, the level lock and the daily
 * limit of five rounds. The config's idioms let Answer tell the right choice apart by completing
 * the question's four cells with each answer and looking up the result. Every round started spends
 * one of the day's tries, however it ends.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

public class DuananTests
{
    const string V = "ViewLevelDuanan(Clone)/";
    /// <summary>
    /// Every four-character Idiom value in duanan.json, found by pattern rather than parsed as
    /// JSON.
    /// </summary>
    static readonly string[] Idioms = Regex.Matches(File.ReadAllText(Path.Combine(Game.Root, "Resources", "Config", "duanan.json")),
        "\"Idiom\":\"(.{4})\"").Select(m => m.Groups[1].Value).ToArray();

    /// <summary>Opens duanan from home at level 12 and starts a round.</summary>
    static Game Play()
    {
        // The caller owns the returned Game and disposes it.
        Game game = new Game(Game.SaveWith(("GameLv", 12)));
        game.Do("click ViewHome(Clone)/node_bottom/btn_duanan", "click " + V + "node_normal/btn_play");
        return game;
    }

    /// <summary>Picks the right or the wrong one of the two answers shown; returns the question's idiom.</summary>
    static string Answer(Game game, bool right)
    {
        string shown = game.Show();
        // First character after "node = "; Show prints no line for an empty text, so a blank cell
        // yields an empty string.
        string Shown(string node) => Regex.Match(shown, node + " = (.)").Groups[1].Value;
        // Puts answer into each blank cell: cells A, blank, C, D with answer B give ABCD.
        string With(string answer) => string.Concat(Enumerable.Range(0, 4).Select(i => Shown("cell" + i + "/text_word") is var c && c != "" ? c : answer));
        // If answer1 completes no known idiom, answer2 is taken as the right one.
        bool firstRight = Idioms.Contains(With(Shown("answer1/text_cell")));
        // firstRight == right picks answer1 exactly when the wanted choice is the first; 0.8
        // seconds let the next question or the failure view appear.
        game.Do("click " + V + "node_play/answer" + (firstRight == right ? 1 : 2), "wait 0.8");
        // Returns the right idiom either way, so a wrong-answer test can match it on the failure
        // view.
        return With(Shown(firstRight ? "answer1/text_cell" : "answer2/text_cell"));
    }

    /// <summary>
    /// The first text_time number in Show output; throws if none is shown.
    /// </summary>
    static int Time(string shown) => int.Parse(Regex.Match(shown, "text_time = (\\d+)").Groups[1].Value);

    [Fact]
    public void TwentyOneRightAnswersSpendOneTryAndGiveAReward()
    {
        using (Game game = new Game(Game.SaveWith(("GameLv", 12))))
        {
            game.Do("click ViewHome(Clone)/node_bottom/btn_duanan");
            Assert.Contains(V + "node_normal/text_count = 今天还剩5次断案机会", game.Show());
            game.Do("click " + V + "node_normal/btn_play");
            Answer(game, true);
            Assert.Contains(V + "node_play/img_barbg/img_point/text_bar = 1/21", game.Show());
            for (int i = 1; i < 21; i++) Answer(game, true);
            string shown = game.Show();
            // The reward is one of three kinds, so a pattern is matched rather than one text.
            Assert.Matches("ViewConfirm\\(Clone\\)/node/text_count = (元宝x\\d+|提示x1|体力x\\d)", shown);
            Assert.Contains(V + "node_normal/text_count = 今天还剩4次断案机会", shown);
            // The reward info button sits on the play node, so a new round is started to reach it,
            // spending another try.
            game.Do("click ViewConfirm(Clone)/node/btn_confirm", "click " + V + "node_normal/btn_play", "click " + V + "node_play/img_barbg/btn_reward");
            Assert.Contains("ViewDuananRewardInfo(Clone)/node/text_desc = 120秒内答对21题", game.Show());
            game.Do("click ViewDuananRewardInfo(Clone)/node/btn_close");
            Assert.DoesNotContain("ViewDuananRewardInfo", game.Show());
        }
    }

    [Fact]
    public void AWrongAnswerStopsTheClockUntilAnAdRevivesTheRoundOrItIsGivenUp()
    {
        using (Game game = Play())
        {
            string idiom = Answer(game, false);
            int time = Time(game.Show());
            string shown = game.After("wait 3");
            Assert.Contains("ViewDuananFalse(Clone)/node/text_idiom = " + idiom, shown);
            Assert.Contains("ViewDuananFalse(Clone)/node/text_desc = ", shown);
            // The clock stands still while the failure view shows.
            Assert.Equal(time, Time(shown));
            shown = game.After("click ViewDuananFalse(Clone)/node/btn_ad", "wait 3");
            Assert.DoesNotContain("ViewDuananFalse", shown);
            Assert.Contains(V + "node_play/img_barbg/img_point/text_bar = 1/21", shown);
            // After the ad the clock runs again through three seconds; the range allows one second
            // either way.
            Assert.InRange(Time(shown), time - 4, time - 2);
            Answer(game, false);
            shown = game.After("click ViewDuananFalse(Clone)/node/btn_giveup");
            Assert.DoesNotContain("ViewDuananFalse", shown);
            // Giving up ends the round with one try spent.
            Assert.Contains(V + "node_normal/text_count = 今天还剩4次断案机会", shown);
        }
    }

    [Fact]
    public void LettingTheClockRunOutCountsTheRightAnswers()
    {
        using (Game game = Play())
        {
            Answer(game, true);
            // 120 seconds outlast the round's clock.
            string shown = game.After("wait 120");
            Assert.Contains("ViewDuananTimeOut(Clone)/node/text_count = 时间到！本次答对1题", shown);
            shown = game.After("click ViewDuananTimeOut(Clone)/node/btn_confirm");
            Assert.DoesNotContain("ViewDuananTimeOut", shown);
            Assert.Contains(V + "node_normal/text_count = 今天还剩4次断案机会", shown);
        }
    }

    [Fact]
    public void DuananIsLockedBelowLevelTenAndGivesFiveRoundsADay()
    {
        using (Game game = new Game(Game.SaveWith(("GameLv", 9))))
        {
            string shown = game.After("click ViewHome(Clone)/node_bottom/btn_duanan");
            Assert.Contains("UITip/text_show = 完成答题<color=#f14736>10</color>关后解锁", shown);
            Assert.DoesNotContain(V, shown);
        }
        using (Game game = Play())
        {
            // Play already pressed play once; each loop loses a round, gives up and presses play
            // again, so the fifth loop's press is the sixth and is refused.
            for (int round = 0; round < 5; round++)
            {
                Answer(game, false);
                game.Do("click ViewDuananFalse(Clone)/node/btn_giveup", "click " + V + "node_normal/btn_play");
            }
            string shown = game.Show();
            Assert.Contains(V + "node_normal/text_count = 没有案子可断了，明日再来吧", shown);
            Assert.Contains("UITip/text_show = 今日次数已用尽", shown);
            Assert.DoesNotContain(V + "node_play", shown);
        }
    }
}

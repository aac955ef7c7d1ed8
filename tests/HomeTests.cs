/*
 * Exercises the home screen through the game's text commands. It covers the go buttons that claim
 * rank and house, the hero's talk bubble, music toggling and the flying energy bonus. It also
 * covers level selection, every entry button, the rank and house lists, and the daily reset from
 * the config server. The last test runs its own local HTTP listener that answers one config
 * request without the interstitial fields. Saves come from Game.SaveWith and are sometimes edited
 * on disk, and a second Game on the same save checks what was persisted.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

public class HomeTests
{
    const string Home = "ViewHome(Clone)/";
    const string Bottom = Home + "node_bottom/";

    [Fact]
    public void GoButtonsClaimRankAndHouseInOrder()
    {
        // At level 12 the lowest rank shows and only the rank go button appears, with no house
        // button yet.
        string save = Game.SaveWith(("GameLv", 12));
        using (Game game = new Game(save))
        {
            string shown = game.Show();
            Assert.Contains(Bottom + "img_rank/text_rank = 童生", shown);
            Assert.DoesNotContain(Bottom + "node_goto/img_buyHouse", shown);
            // Claiming the rank reveals the house button and hides the rank one, so the claims
            // must go rank, house, rank.
            shown = game.After("click " + Bottom + "node_goto/img_upRank");
            Assert.Contains(Bottom + "img_rank/text_rank = 秀才", shown);
            Assert.DoesNotContain(Bottom + "node_goto/img_upRank", shown);
            // After the house claim and the second rank claim, no go button remains and the text
            // counts the levels left until the hero draw.
            game.Do("click " + Bottom + "node_goto/img_buyHouse", "click " + Bottom + "node_goto/img_upRank");
            shown = game.Show();
            Assert.Contains(Bottom + "img_rank/text_rank = 举人", shown);
            Assert.Contains(Bottom + "text_goto = 还有2关可以点将", shown);
            Assert.DoesNotContain("node_goto", shown);
        }
        // A new Game on the same save folder proves the claimed rank was written.
        using (Game game = new Game(save))
        {
            Assert.Contains(Bottom + "img_rank/text_rank = 举人", game.Show());
        }
    }

    [Fact]
    public void HomeHeroTalksMusicTogglesFlyingBonusPaysAndSelectLvPicksTheLevel()
    {
        // Sets the energy full time 3000 s ahead of now, so energy is below full when the fly
        // bonus pays.
        string save = Game.SaveWith(("GameLv", 12), ("Energy_FullTime", (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3000));
        // Adds a HeroList whose first count is 8, a completed hero, so home shows it in slot 0 and
        // its bubble can be checked.
        File.WriteAllText(Path.Combine(save, "PlayerPrefs.json"), File.ReadAllText(Path.Combine(save, "PlayerPrefs.json"))
            .TrimEnd('}') + "},\"strings\":{\"HeroList\":\"[8" + string.Concat(Enumerable.Repeat(",0", 19)) + "]\"}}");
        using (Game game = new Game(save))
        {
            // The 2 s wait gives the hero time to speak; the bubble shows one of two lines, so the
            // regex accepts either.
            string shown = game.After("click " + Bottom + "btn_music/img_musicOn", "wait 2");
            Assert.Matches(@"node_hero/0/Cell_hero_home\(Clone\)/text_bg = (鞠躬尽瘁，死而后已。|非淡泊无以明志，非宁静无以致远。)\n", shown);
            Assert.Contains(Bottom + "btn_music/img_musicOff [button]", shown);
            Assert.True(game.Logged("AudioSource.Pause: BGM"));
            Assert.Contains(Bottom + "btn_music/img_musicOn [button]", game.After("click " + Bottom + "btn_music/img_musicOff"));
            // Turning music back on must play the BGM a second time; the log is polled for up to 5
            // s until exactly two plays are counted.
            Assert.True(SpinWait.SpinUntil(() => Regex.Matches(game.Log, "AudioSource.Play: BGM").Count == 2, 5000));
            shown = game.After("click " + Home + "node_fly/fly");
            // The bonus tip gives 1 energy and the count reads 10; the double button then takes it
            // to 12, two more.
            Assert.Contains("ViewFly(Clone)/text_tip = 获得1体力", shown);
            Assert.Contains(Home + "NodeRes/node_energy/text_energyCount = 10", shown);
            shown = game.After("click ViewFly(Clone)/btn_double", "wait 0.5");
            Assert.Contains(Home + "NodeRes/node_energy/text_energyCount = 12", shown);
            Assert.DoesNotContain("ViewFly(Clone)", shown);
            // Typed level numbers are zero-based: 30 opens level 31.
            shown = game.After("type " + Home + "SelectLv 30", "click " + Bottom + "btn_level");
            Assert.Contains("ViewLevel(Clone)/node_top/text_lv = 第31关", shown);
            // No level -5: the exception is logged and the game goes on.
            shown = game.After("click ViewLevel(Clone)/btn_back", "type " + Home + "SelectLv -5", "click " + Bottom + "btn_level", "click ViewLevel(Clone)/btn_back");
            Assert.True(game.Logged("Exception: System.ArgumentOutOfRangeException"));
            Assert.Contains(Bottom + "btn_level [button]", shown);
        }
    }

    [Fact]
    public void EveryHomeEntryOpensItsViewAndLockedModesSayWhen()
    {
        using (Game game = new Game(Game.SaveWith(("GameLv", 12))))
        {
            // The views are opened one after another without closing any, so the show must hold
            // all of them at once.
            string shown = game.After("click " + Home + "node_top/btn_lucky", "click " + Home + "node_top/btn_tongguan",
                "click " + Bottom + "btn_find", "click " + Home + "btn_ac", "click " + Home + "NodeRes/node_red",
                "click " + Home + "NodeRes/node_energy", "click " + Bottom + "btn_guess");
            foreach (string view in new[] { "ViewLucky", "ViewTongguan", "ViewFind", "ViewGetPhone", "ViewWallet", "ViewAddEnergy" })
                Assert.Contains(view + "(Clone)/", shown);
            // Level 12 is below the 15 levels the guess mode needs, so a tip names that threshold
            // and the guess view does not open.
            Assert.Contains("UITip/text_show = 完成答题<color=#f14736>15</color>关后解锁", shown);
            Assert.DoesNotContain("ViewLevelGuess", shown);
            // The case mode replaces home rather than stacking on it, so no home path remains.
            shown = game.After("click " + Bottom + "btn_duanan");
            Assert.Contains("ViewLevelDuanan(Clone)/", shown);
            Assert.DoesNotContain(Home, shown);
        }
    }

    [Fact]
    public void RankAndHouseListsShowEveryStepWithItsLevel()
    {
        using (Game game = new Game(Game.SaveWith(("GameLv", 12))))
        {
            // Path between a list view's name and its cells.
            const string Content = "/node/Scroll View/Viewport/Content/";
            string shown = game.After("click " + Bottom + "btn_rank");
            // Counts the text_name lines of all Cell_rank clones: ten ranks.
            Assert.Equal(10, Regex.Matches(shown, "Cell_rank.*/text_name = ").Count);
            Assert.Contains("ViewRank(Clone)" + Content + "Cell_rank(Clone)/text_name = 童生", shown);
            // Same-named siblings print as #n, with n counting from 0 and the first left bare, so
            // #2 is the third rank.
            Assert.Contains("ViewRank(Clone)" + Content + "Cell_rank(Clone)#2/text_name = 举人", shown);
            Assert.Contains("ViewRank(Clone)" + Content + "Cell_rank(Clone)#2/text_need = 完成12关", shown);
            // The first rank prints no level requirement.
            Assert.DoesNotContain("Cell_rank(Clone)/text_need", shown);
            shown = game.After("click ViewRank(Clone)/node/btn_close", "click " + Home + "node_middle/img_house/btn_house");
            Assert.DoesNotContain("ViewRank(Clone)", shown);
            // Nine houses; #8, the ninth, needs 85 levels.
            Assert.Equal(9, Regex.Matches(shown, "Cell_house.*/text_name = ").Count);
            Assert.Contains("ViewHouse(Clone)" + Content + "Cell_house(Clone)#8/text_name = 王府", shown);
            Assert.Contains("ViewHouse(Clone)" + Content + "Cell_house(Clone)#8/text_need = 完成85关", shown);
        }
    }

    [Fact]
    public void ANewDayFromTheConfigServerResetsDailyCountsAndPauseSendsAPing()
    {
        // Today as a yyyyMMdd number; today - 1 below only has to differ from today for the
        // new-day case.
        int today = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
        const string Lucky = Home + "node_top/btn_lucky/img_red/text_count = ";
        // Last login is today, so the lucky count keeps its saved 3 and the activity shows no red
        // dot.
        using (Game game = new Game(Game.SaveWith(("GameLv", 12), ("Coin", 4817), ("DT_LastLogin", today), ("todayLuckyCount", 3))))
        {
            string shown = game.After("wait 0.5");
            Assert.Contains(Lucky + "3", shown);
            Assert.DoesNotContain(Home + "btn_ac/img_red", shown);
            // Pausing must send a ping carrying the coin total. The server log is polled for up to
            // 5 s for a gold=4817 line, and that same line must hold the ping id.
            game.Do("pause", "wait 0.5", "resume");
            for (int i = 0; i < 50 && !Game.ServerLog.Contains("gold=4817"); i++) Thread.Sleep(100);
            Assert.Contains("ping ?id=10004", Game.ServerLog.Split('\n').First(l => l.Contains("gold=4817")));
        }
        // With the last login yesterday, the new day resets the lucky count to 10 and adds one red
        // dot on the activity.
        using (Game game = new Game(Game.SaveWith(("GameLv", 12), ("DT_LastLogin", today - 1), ("todayLuckyCount", 3))))
        {
            string shown = game.After("wait 0.5");
            Assert.Contains(Lucky + "10", shown);
            Assert.Contains(Home + "btn_ac/img_red/text_count = 1", shown);
        }
        // The same yesterday save started with false as Game's second argument must print no lucky
        // badge at all.
        using (Game game = new Game(Game.SaveWith(("GameLv", 12), ("DT_LastLogin", today - 1), ("todayLuckyCount", 3)), false))
        {
            Assert.DoesNotContain(Lucky, game.After("wait 0.5"));
        }
        // A config answer without the interstitial timings still starts the new day.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        using (HttpListener cfg = new HttpListener { Prefixes = { url + "/" } })
        {
            cfg.Start();
            // Serves exactly one request whose reply has the server date and an ext object holding
            // only ins_level, then the task ends.
            Task.Run(() =>
            {
                HttpListenerContext ctx = cfg.GetContext();
                ctx.Response.OutputStream.Write(Encoding.UTF8.GetBytes("{\"data\":{\"server_dt\":" + today + ",\"ext\":{\"ins_level\":3}}}"));
                ctx.Response.Close();
            });
            // The server argument points the game at this listener; the lucky count must still
            // reset to 10.
            using (Game game = new Game(Game.SaveWith(("GameLv", 12), ("DT_LastLogin", today - 1), ("todayLuckyCount", 3)), server: url))
                Assert.Contains(Lucky + "10", game.After("wait 0.5"));
        }
    }
}

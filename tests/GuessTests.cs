/*
 * Drives the guess mode through the game's text commands and checks the printed node tree. The
 * first test solves a picture and follows it through the red packet and the end view to the next
 * picture. The second buys a tip and uses it to replace a wrong idiom. Each test starts a Game
 * from a save made by Game.SaveWith and reads state only from Show, After and Log output, so every
 * assertion is a substring match on a node path and its text.
 */
using System.Linq;
using System.Threading;
using Xunit;

public class GuessTests
{
    /// <summary>
    /// Prefix of every guess-view node path; all paths built below start with it.
    /// </summary>
    const string Guess = "ViewLevelGuess(Clone)/";

    /// <summary>Taps the answer tile showing ch, then lets the tile shrink away.</summary>
    static void Tap(Game game, string ch)
    {
        // Takes the first printed line under node_answer whose text is exactly ch; if no tile
        // shows ch, First throws and the test stops there.
        string line = game.Show().Split('\n').First(l => l.Contains("node_answer/") && l.EndsWith("/text_word = " + ch));
        // Cutting the line before /text_word leaves the tile node itself, which is what the click
        // targets.
        game.Do("click " + line.Substring(0, line.LastIndexOf("/text_word")), "wait 0.4");
    }

    [Fact]
    public void SolvedPictureOpensTheRedPacketThenTheEndWithTheIdiomAnd50CoinsThenTheNextPicture()
    {
        // The end view later expects 550 coins: the saved 500 plus the 50 this picture pays.
        using (Game game = new Game(Game.SaveWith(("GameLv", 20), ("Coin", 500))))
        {
            game.Do("click ViewHome(Clone)/node_bottom/btn_guess");
            Assert.Contains(Guess + "text_lv = 第1关", game.Show());
            // Each Tap rereads Show, so tiles are found again after earlier picks have left the
            // answer row.
            foreach (char ch in "自相矛盾") Tap(game, ch.ToString());
            // A confirmed cell keeps its character when tapped.
            game.Do("click " + Guess + "node_question/3/Cell_word_guess(Clone)", "wait 2.5");
            string shown = game.Show();
            Assert.Contains(Guess + "node_question/3/Cell_word_guess(Clone)/text_word = 盾", shown);
            Assert.Contains(Guess + "node_yuanbao/node/text_yuanbao_count = 20", shown);
            Assert.Contains("ViewRed(Clone)/node_sealed/img_open [button]", shown);
            game.Do("click ViewRed(Clone)/node_sealed/img_open", "wait 0.5", "click ViewRed(Clone)/node_open/img_close", "wait 1");
            shown = game.Show();
            // The end view appears with a delay, so Show is polled every 100 ms for up to 6 s
            // until a text_info node prints.
            for (int i = 0; i < 60 && !shown.Contains("text_info"); i++) { Thread.Sleep(100); shown = game.Show(); }
            Assert.Contains("ViewEndGuess(Clone)/node/text_lv = 第1关", shown);
            // The expected text ends in a backslash and n, so the idiom's info is expected to
            // print with its line break escaped.
            Assert.Contains("ViewEndGuess(Clone)/node/node_guess/Viewport/Content/text_info = 自相矛盾\\n", shown);
            Assert.Contains("ViewEndGuess(Clone)/NodeRes/node_coin/text_coinCount = 550", shown);
            game.Do("click ViewEndGuess(Clone)/node/btn_next");
            shown = game.Show();
            Assert.Contains(Guess + "text_lv = 第2关", shown);
            Assert.DoesNotContain("ViewEndGuess(Clone)", shown);
            // The next picture's cells are open again: a tapped tile comes back from its cell.
            Tap(game, "一");
            Assert.Contains(Guess + "node_question/0/Cell_word_guess(Clone)/text_word = 一", game.Show());
            // After returns the show that follows the click; on level 2 the first cell loses its
            // text, so its cells are not locked like the confirmed ones.
            Assert.DoesNotContain("node_question/0/Cell_word_guess(Clone)/text_word", game.After("click " + Guess + "node_question/0/Cell_word_guess(Clone)"));
        }
    }

    [Fact]
    public void NoTipOpensAddTipAndATipPutsTheRightIdiomOverAWrongOne()
    {
        // The save's single tip is spent on level 5 in the next command, so the guess view's tip
        // button then finds none and opens ViewAddTip.
        using (Game game = new Game(Game.SaveWith(("GameLv", 20), ("Coin", 500), ("Tip", 1), ("GuessLv", 8))))
        {
            // Level 5 left for home with one tile, index 0 or 1; the guess tip below sends both indexes.
            game.Do("type ViewHome(Clone)/SelectLv 4", "click ViewHome(Clone)/node_bottom/btn_level", "click ViewLevel(Clone)/btn_tips",
                "click ViewLevel(Clone)/btn_back", "type ViewHome(Clone)/SelectLv 20");
            game.Do("click ViewHome(Clone)/node_bottom/btn_guess", "click " + Guess + "btn_tips");
            Assert.Contains("ViewAddTip(Clone)/node/btn_coin [button]", game.Show());
            // Buying with coins adds one tip, which the guess view's button then counts as 1.
            game.Do("click ViewAddTip(Clone)/node/btn_coin");
            Assert.Contains(Guess + "btn_tips/node/text_tipCount = 1", game.Show());
            // These four tiles make a wrong idiom; the last cell keeps its character and no red
            // packet opens.
            foreach (char ch in "窟识穿郎") Tap(game, ch.ToString());
            game.Do("wait 2.5");
            string shown = game.Show();
            Assert.Contains(Guess + "node_question/3/Cell_word_guess(Clone)/text_word = 郎", shown);
            Assert.DoesNotContain("ViewRed(Clone)", shown);
            // The tip replaces the whole wrong idiom with the right one, which finishes the
            // picture.
            game.Do("click " + Guess + "btn_tips", "wait 2.5");
            shown = game.Show();
            // Checks each cell against the right idiom's character at the same index.
            for (int i = 0; i < 4; i++)
                Assert.Contains(Guess + "node_question/" + i + "/Cell_word_guess(Clone)/text_word = " + "四海为家"[i], shown);
            // Once the only tip is spent, the count node is no longer printed.
            Assert.DoesNotContain("text_tipCount", shown);
            Assert.Contains("ViewRed(Clone)/node_sealed/img_open [button]", shown);
            // The log must hold no message about an inactive Cell_word, which guards the case the
            // level-5 visit set up.
            Assert.DoesNotContain("'Cell_word(Clone)' is inactive", game.Log);
        }
    }
}

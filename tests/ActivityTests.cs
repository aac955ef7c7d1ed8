/*
 * Drives a level-12 save through Game one command line at a time and checks the printed screen. It
 * covers the lucky grid, daily sign-in and their phone-fragment progress, the guards while the
 * grid spins, ad-granted spins, and the tongguan prize page. The first three tests each start
 * their own player on a fresh save and read state only from Show output. ViewEventTests instead
 * runs engine code in the test process itself, so its collection runs alone.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ActivityTests
{
    const string P = "ViewGetPhone(Clone)/";

    /// <summary>
    /// Reads N from the "兑换进度：N/100" line of Show output; with no such line, int.Parse gets an
    /// empty string and throws, failing the test.
    /// </summary>
    static int Parts(string shown) => int.Parse(Regex.Match(shown, "兑换进度：(\\d+)/100").Groups[1].Value);

    [Fact]
    public void TheActivityPageSpinsTheLuckyGridAndSignsIn()
    {
        using (Game game = new Game(Game.SaveWith(("GameLv", 12))))
        {
            Assert.Contains("ViewHome(Clone)/btn_ac/img_red/text_count = 1", game.Show());
            string shown = game.After("click ViewHome(Clone)/btn_ac");
            Assert.Contains(P + "node_lucky/btn_start/text_btn = 当前剩余1次机会", shown);
            Assert.Contains(P + "node_lucky/node_cell/1/Cell_lucky_ac(Clone)/img_textbg/text_count = 手机碎片*5", shown);
            Assert.Contains(P + "node_signin/node_cell/6/Cell_signin(Clone)/text_time = 第七天", shown);
            Assert.Contains(P + "node_red/text_bar = 0/100", shown);

            // Six game seconds let the spin end; the win is one digit, and the progress line is
            // expected to equal it after this first spin.
            shown = game.After("click " + P + "node_lucky/btn_start", "wait 6");
            int won = int.Parse(Regex.Match(shown, "ViewConfirmAC\\(Clone\\)/text_tip = 获得手机碎片\\*(\\d)").Groups[1].Value);
            Assert.Equal(won, Parts(shown));
            // With the free spin used, the start button now offers a draw for a video.
            Assert.Contains(P + "node_lucky/btn_start/text_btn = 看视频抽1次", shown);

            // The confirm dialog is closed before signing in; sign-in adds a fixed 5 fragments to
            // the spin's, so a win of 3 gives progress 8.
            shown = game.After("click ViewConfirmAC(Clone)/btn_close", "click " + P + "node_signin/btn_signin", "wait 0.5");
            Assert.DoesNotContain("ViewConfirmAC", shown);
            Assert.Contains(P + "NodeConfirm/text_tip = 获得手机碎片*5", shown);
            Assert.Equal(won + 5, Parts(shown));
            Assert.Contains(P + "node_signin/node_cell/0/Cell_signin(Clone)/img_textbg/text_count = 已领取", shown);
            // Show lists buttons only on active, unscaled nodes, so a missing [button] line means
            // the sign-in button is gone once today's sign-in is taken.
            Assert.DoesNotContain(P + "node_signin/btn_signin [button]", shown);

            Assert.Contains("ViewACInfo(Clone)/btn_close [button]", game.After("click " + P + "NodeConfirm/btn_double", "click " + P + "node_top/img_bg/btn_info"));
            // Closing the info view and then the page returns home, where the red dot is expected
            // gone now that the spin and the sign-in are both used.
            shown = game.After("click ViewACInfo(Clone)/btn_close", "click " + P + "node_top/btn_close");
            Assert.DoesNotContain("ViewACInfo", shown);
            Assert.DoesNotContain(P, shown);
            Assert.DoesNotContain("ViewHome(Clone)/btn_ac/img_red", shown);
        }
    }

    [Fact]
    public void ThePageHoldsWhileTheGridSpinsAndAdsAddAtMostThreeSpins()
    {
        using (Game game = new Game(Game.SaveWith(("GameLv", 12))))
        {
            // The close and info taps come while the grid still spins, so the page must stay and
            // no info view may open.
            string shown = game.After("click ViewHome(Clone)/btn_ac", "click " + P + "node_lucky/btn_start", "click " + P + "node_top/btn_close", "click " + P + "node_top/img_bg/btn_info");
            Assert.Contains(P + "node_lucky", shown);
            Assert.DoesNotContain("ViewACInfo", shown);
            game.Do("wait 6", "click ViewConfirmAC(Clone)/btn_double");
            // Four ad taps, each given half a second; the count caps at three, so the fourth adds
            // no spin.
            for (int i = 0; i < 4; i++) game.Do("click " + P + "node_count/node_cell/Cell_ad/btn_ad", "wait 0.5");
            shown = game.Show();
            Assert.Contains(P + "node_count/node_cell/Cell_ad/text_desc = 观看视频(3/3)", shown);
            Assert.DoesNotContain(P + "node_count/node_cell/Cell_ad/btn_ad [button]", shown);
            Assert.Contains(P + "node_lucky/btn_start/text_btn = 当前剩余3次机会", shown);
            // With too few fragments of either kind, both exchange buttons answer with a tip
            // instead of a reward.
            Assert.Contains("UITip/text_show = 红包碎片不足，请继续努力", game.After("click " + P + "node_red/btn_ad"));
            Assert.Contains("UITip/text_show = 手机碎片不足，请继续努力", game.After("click " + P + "node_top/img_bg/btn_get"));
        }
    }

    [Fact]
    public void TongguanShowsThePrizeAndRefusesTheClaim()
    {
        using (Game game = new Game(Game.SaveWith(("GameLv", 12))))
        {
            string shown = game.After("click ViewHome(Clone)/node_top/btn_tongguan");
            Assert.Contains("ViewTongguan(Clone)/img_icon/text_count = 1000元", shown);
            Assert.Contains("ViewTongguan(Clone)/btn_claim/text_btn = 领取奖金", shown);
            // The claim is refused with a tip while the prize amount stays shown.
            Assert.Contains("UITip/text_show = 金额不足", game.After("click ViewTongguan(Clone)/btn_claim"));
            shown = game.After("click ViewTongguan(Clone)/btn_close");
            Assert.DoesNotContain("ViewTongguan", shown);
            Assert.Contains("ViewHome(Clone)/node_top/btn_tongguan [button]", shown);
        }
    }
}

/// <summary>ViewEvent has no caller in the game: shown here in this process, alone, on the engine stand-in.</summary>
[CollectionDefinition(nameof(ViewEventTests), DisableParallelization = true)]
[Collection(nameof(ViewEventTests))]
public class ViewEventTests
{
    [Fact]
    public void ViewEventOpensThroughUIMgrShowAndCloses()
    {
        // Runs in the test process before UIMgr.Show, as no player process is started here.
        new InitCustomAttributes().Init();
        NormalSingleton<UIMgr>.Instance.Show("Prefab/View/Normal/ViewEvent");
        ViewEvent view = NormalSingleton<UIMgr>.Instance.ViewParent.GetComponentInChildren<ViewEvent>();
        view.Init(new DataEvent { index = 1, type = 1 });
        Assert.Equal("恭喜升级", view.transform.Find("node/text_title").GetComponent<Text>().text);
        Assert.Equal("返回首页可以换房", view.transform.Find("node/text_tip").GetComponent<Text>().text);
        // The close handler is invoked directly, then one engine frame runs before the view is
        // checked inactive.
        view.transform.Find("node/btn_close").GetComponent<Button>().onClick.Invoke();
        EngineLoop.Frame();
        Assert.False(view.gameObject.activeSelf);
    }
}

/*
 * Checks timed UI effects by waiting to points just before and just after they end: a
 * locked-button tip and the rank-up armature animation.
 */
using Xunit;

public class TweenTests
{
    [Fact]
    public void RankAnimClosesItselfAfterItsSequenceAndATipHidesAfterAboutOnePointEightSeconds()
    {
        using (Game game = new Game(Game.SaveWith(("GameLv", 5))))
        {
            // At 1.5 s the tip is still shown, and 0.4 s later it is gone, which brackets its life
            // at about 1.8 s.
            game.Do("click ViewHome(Clone)/node_bottom/btn_duanan", "wait 1.5");
            Assert.Contains("UITip/text_show = 完成答题<color=#f14736>10</color>关后解锁", game.Show());
            game.Do("wait 0.4");
            Assert.DoesNotContain("UITip/", game.Show());
            game.Do("click ViewHome(Clone)/node_bottom/node_goto/img_upRank", "wait 1.2");
            // At 1.2 s the animation has played once and is not yet hidden; after 0.6 s more it
            // must be hidden.
            Assert.True(game.Logged("Armature node_effect2 plays newAnimation x1"));
            Assert.DoesNotContain("Armature node_effect2 hidden", game.Log);
            game.Do("wait 0.6");
            Assert.True(game.Logged("Armature node_effect2 hidden"));
        }
    }
}

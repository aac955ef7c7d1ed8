/*
 * Popup offered when find uses run out: the player either watches a rewarded ad or spends coins to
 * gain one FindCount. The ad path is asynchronous. ClickAd only starts the ad, and AddFind runs
 * when Ad_AddFind fires; the view subscribes in RegisterEvent and unsubscribes in RemoveEvent. The
 * coin path calls AddFind directly.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 添加查看次数
/// </summary>
[BindPrefabV(Paths.VIEW_ADDFIND)]
public class ViewAddFind : ViewBase
{
    #region 初始化
    public override void InitUI()
    {
        Util.Get("node/text_title").Text.text = "次数已用完";
        Util.Get("node/text_tip").Text.text = "看一个30秒的小视频可获得";
        Util.Get("node/btn_ad/text_btn").Text.text = "免费获得";
        Util.Get("node/btn_coin/text_btn").Text.text = "购买次数";
        Util.Get("node/btn_coin/text_coin").Text.text = GameConst.DESIGN_AD_COST.ToString();
    }
    #endregion

    #region 按钮点击事件
    public override void InitBtn()
    {
        Util.Get("node/btn_ad").AddListener(ClickAd);
        Util.Get("node/btn_coin").AddListener(ClickCoin);
        Util.Get("node/btn_close").AddListener(ClickClose);
    }
    #endregion

    #region 逻辑刷新
    public override void Init()
    {
    }
    #endregion

    #region 事件监听
    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Ad_AddFind, AddFind);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ad_AddFind, AddFind);
    }
    #endregion

    #region 按钮点击
    /// <summary>
    /// Both paths come through here, so each grant adds one use and closes the view.
    /// </summary>
    void AddFind()
    {
        NormalSingleton<UserMgr>.Instance.FindCount++;
        Close();
    }

    void ClickAd()
    {
        AdMgr.ShowRewardAd(AdKey.AddFind);
    }

    void ClickCoin()
    {
        // A balance of 300 or more pays for it.
        if (NormalSingleton<UserMgr>.Instance.Coin >= GameConst.DESIGN_AD_COST)
        {
            // The cost is taken before the grant; when the balance is short nothing changes and a
            // tip is shown instead.
            NormalSingleton<UserMgr>.Instance.ChangeCoin(-GameConst.DESIGN_AD_COST);
            AddFind();
        }
        else
        {
            NormalSingleton<UIMgr>.Instance.ShowTip("元宝不足", 40, 0, Vector3.zero, true);
        }
    }

    void ClickClose()
    {
        Close();
    }
    #endregion
}

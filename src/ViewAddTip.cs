/*
 * Popup for gaining one hint, either through a rewarded ad or by paying coins. The grant is
 * event-driven: ClickAd starts the ad, and AddTip runs when Ad_AddTip fires. Every button press
 * first logs an analytics event whose key and level depend on UserMgr.isGuessAddTip. When the flag
 * is true it logs under caitu_tip_data with GameLv + 1; otherwise it logs under tip_data with
 * GuessLv + 1. Either way the label ends in a suffix for the chosen action.
 */
using UnityEngine;


/// <summary>
/// 添加提示 界面
/// </summary>
[BindPrefabV(Paths.VIEW_ADDTIP)]
public class ViewAddTip : ViewBase
{
    #region 初始化
    public override void InitUI()
    {
        Util.Get("node/text_title").Text.text = "购买道具";
        Util.Get("node/text_tip").Text.text = "购买一个提示，直接显示当前\n空格中的正确文字";
        Util.Get("node/btn_ad/text_btn").Text.text = "免费获得";
        Util.Get("node/btn_coin/text_btn").Text.text = "购买";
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

    #region 事件监听
    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Ad_AddTip, AddTip);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ad_AddTip, AddTip);
    }
    #endregion

    #region 按钮点击
    /// <summary>
    /// Plays the pickup sound, adds one hint and closes; it is reached both from the ad event and
    /// from a successful coin purchase.
    /// </summary>
    void AddTip()
    {
        MonoSingleton<AudioMgr>.Instance.PlayAudio("ItemGet");
        NormalSingleton<UserMgr>.Instance.TipCount++;
        Close();
    }

    void ClickAd()
    {
        if (NormalSingleton<UserMgr>.Instance.isGuessAddTip)
        {
            // For example, with the flag set and GameLv at 7 the logged label is "8_byad".
            UMMgr.UMEvent("caitu_tip_data", (NormalSingleton<UserMgr>.Instance.GameLv + 1) + "_byad");
        }
        else
        {
            UMMgr.UMEvent("tip_data", (NormalSingleton<UserMgr>.Instance.GuessLv + 1) + "_byad");
        }
        AdMgr.ShowRewardAd(AdKey.AddTip);
    }

    void ClickCoin()
    {
        if (NormalSingleton<UserMgr>.Instance.Coin >= GameConst.DESIGN_AD_COST)
        {
            // The coin log is sent only when the balance covers the cost, so a refused purchase
            // logs nothing.
            if (NormalSingleton<UserMgr>.Instance.isGuessAddTip)
            {
                UMMgr.UMEvent("caitu_tip_data", (NormalSingleton<UserMgr>.Instance.GameLv + 1) + "_bygold");
            }
            else
            {
                UMMgr.UMEvent("tip_data", (NormalSingleton<UserMgr>.Instance.GuessLv + 1) + "_bygold");
            }
            NormalSingleton<UserMgr>.Instance.ChangeCoin(-GameConst.DESIGN_AD_COST);
            AddTip();
        }
        else
        {
            NormalSingleton<UIMgr>.Instance.ShowTip("元宝不足", 40, 0, Vector3.zero, true);
        }
    }

    void ClickClose()
    {
        if (NormalSingleton<UserMgr>.Instance.isGuessAddTip)
        {
            UMMgr.UMEvent("caitu_tip_data", (NormalSingleton<UserMgr>.Instance.GameLv + 1) + "_close");
        }
        else
        {
            UMMgr.UMEvent("tip_data", (NormalSingleton<UserMgr>.Instance.GuessLv + 1) + "_close");
        }
        Close();
    }
    #endregion
}

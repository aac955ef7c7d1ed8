using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[BindPrefabV(Paths.VIEW_RED)]
public class ViewRed : ViewBase
{
    Transform node_sealed;
    Transform node_open;
    Transform node_btn_claimAgain;
    Transform node_tip3;
    int redCount = 0;
    Text text_red;
    Text text_red_cur;
    /// <summary>
    /// Built once in InitUI with auto-kill off and paused, so OpenAnim can restart it on every
    /// opening.
    /// </summary>
    Sequence seq;
    public override void InitUI()
    {
        Util.Get("node_sealed/text_title").Text.text = "恭喜!";
        Util.Get("node_sealed/text_tip1").Text.text = string.Format("您获得了一个{0}{1}", GameConst.RED_xianjin,GameConst.RED_hongbao);
        Util.Get("node_sealed/text_tip2").Text.text = string.Format("{0}无法积攒，请立即领取!", GameConst.RED_hongbao);
        Util.Get("node_sealed/text_tip3").Text.text = string.Format("进入关卡答成语有几率获得{0}", GameConst.RED_hongbao);
        

        Util.Get("node_open/text_title").Text.text =  string.Format("{0}{1}", GameConst.RED_xianjin, GameConst.RED_hongbao);
        Util.Get("node_open/text_red/text_tip1").Text.text = string.Format("余额满150元可以{0}", GameConst.RED_tixian);
        Util.Get("node_open/btn_tixian/text_tixian").Text.text = GameConst.RED_tixian;
        Util.Get("node_open/text_red_cur/text_tip2").Text.text =  "已充入当前余额";
        Util.Get("node_open/text_tip3").Text.text = string.Format("进入关卡答成语有几率获得{0}", GameConst.RED_hongbao);
        node_sealed = Util.Get("node_sealed").Trans;
        node_open = Util.Get("node_open").Trans;
        text_red = Util.Get("node_open/text_red").Text;
        text_red_cur = Util.Get("node_open/text_red_cur").Text;
        node_btn_claimAgain = Util.Get("node_open/btn_cliamAgain").Trans;
        node_tip3 = Util.Get("node_open/text_tip3").Trans;
        seq = DOTween.Sequence();
        seq.Append(node_sealed.transform.DOScale(Vector3.zero, 0.3f));
        seq.Insert(0,node_open.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack));
        seq.AppendCallback(() => {
            Debug.Log("信息流");
            AdMgr.ShowNativeAd(0);
        });
        seq.SetAutoKill(false);
        seq.Pause();
    }

    public override void InitBtn()
    {
        Util.Get("node_sealed/img_open").AddListener(ClickOpen);
        Util.Get("node_sealed/img_close").AddListener(ClickClose1);
        Util.Get("node_open/btn_tixian").AddListener(ClickTixian);
        Util.Get("node_open/img_close").AddListener(ClickClose2);
        Util.Get("node_open/btn_cliamAgain").AddListener(ClickClaimAgain);
    }

    public override void Enable()
    {

        // A pending LuckyRed wins over the amount for the current red-ad count. LuckyRed is
        // credited here, at display time; an ad packet is credited only in OpenRed.
        redCount = NormalSingleton<UserMgr>.Instance.LuckyRed != 0 ? NormalSingleton<UserMgr>.Instance.LuckyRed : NormalSingleton<UserMgr>.Instance.GetRedByRedAdCount();
        if(NormalSingleton<UserMgr>.Instance.LuckyRed != 0)
        {
            NormalSingleton<UserMgr>.Instance.ChangeRed(NormalSingleton<UserMgr>.Instance.LuckyRed);
        }
        // A zero redAdCount marks the player's first packet, and that drives the first-packet
        // analytics in the click handlers.
        if (NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.AD_RED_COUNT) == 0)
        {
            isNewVisitorRed = true;
            UMMgr.UMEvent1("firstred_display");
        }
        else
        {
            isNewVisitorRed = false;
        }
        // Amounts are kept in hundredths of a yuan: 1234 shows as 12.34元.
        text_red.text = string.Format("{0}元", (NormalSingleton<UserMgr>.Instance.Red / 100f).ToString());
        text_red_cur.text = string.Format("{0}元", (redCount / 100f).ToString());
        Reset();
        // A banner that was already shown is reshown; otherwise it is loaded.
        if (NormalSingleton<UserMgr>.Instance.is_showedBanner)
        {
            AdMgr.ReshowBannerAd();

        }
        else
        {
            AdMgr.LoadBannerAd();
        }
    }

    public override void RegisterEvent()
    {
        // The packet's reward ad raises Ad_Red, which opens the packet.
        EventCenter.AddListener(EventType.Ad_Red, OpenRed);
    }
    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ad_Red, OpenRed);
    }
    void OpenLuckyRed()
    {
        
    }


    /// <summary>
    /// Credits redCount and advances the ad count, so the next GetRedByRedAdCount may give another
    /// amount. The texts are refreshed afterwards to show the new balance.
    /// </summary>
    void OpenRed()
    {
        OpenAnim();
        NormalSingleton<UserMgr>.Instance.ChangeRed(redCount);
        NormalSingleton<UserMgr>.Instance.ChangeRedAdCount();
        text_red_cur.text = string.Format("{0}元", (redCount / 100f).ToString());
        text_red.text = string.Format("{0}元", (NormalSingleton<UserMgr>.Instance.Red / 100f).ToString());
        // Marks the packet as open, so the next Enable skips the sealed stage.
        NormalSingleton<UserMgr>.Instance.IsRedActive = true;
    }

    /// <summary>
    /// Picks the layout. With no open packet, or a pending LuckyRed, the sealed packet animates in.
    /// Otherwise the open panel shows at full size, with the per-packet amount hidden and the
    /// balance moved up to y 83.
    /// </summary>
    void Reset()
    {
        // A pending end-of-level state always starts from a fresh sealed packet.
        if(NormalSingleton<UserMgr>.Instance.redEndState != 0)
        {
            NormalSingleton<UserMgr>.Instance.IsRedActive = false;
        }
        if (!NormalSingleton<UserMgr>.Instance.IsRedActive || NormalSingleton<UserMgr>.Instance.LuckyRed != 0)
        {
            ResetAnim();
            text_red.transform.localPosition = new Vector3(0, 143);
            text_red_cur.gameObject.SetActive(true);
            if (NormalSingleton<UserMgr>.Instance.LuckyRed != 0)
            {
                AdMgr.ShowNativeAd(0);
            }
        }
        else
        {
            node_open.transform.localScale = Vector3.one;
            text_red.transform.localPosition = new Vector3(0, 83);
            text_red_cur.gameObject.SetActive(false);
            AdMgr.ShowNativeAd(0);
        }
        node_sealed.gameObject.SetActive(!NormalSingleton<UserMgr>.Instance.IsRedActive && NormalSingleton<UserMgr>.Instance.LuckyRed == 0);
        node_open.gameObject.SetActive(true);
        // A LuckyRed goes straight to the open panel, with the backdrop at full alpha, overriding
        // the fade ResetAnim started.
        if (NormalSingleton<UserMgr>.Instance.LuckyRed != 0)
        {
            Util.Self.Img.CrossFadeAlpha(1, 0, true);
            node_open.transform.localScale = Vector3.one;
        }

    }

    void ResetAnim()
    {
        node_sealed.transform.localScale = Vector3.zero;
        node_open.transform.localScale = Vector3.zero;
        // The zero-duration call snaps the backdrop to transparent, so the 0.3 s fade to 0.6
        // always starts from 0.
        Util.Self.Img.CrossFadeAlpha(0, 0, true);
        Util.Self.Img.CrossFadeAlpha(0.6f, 0.3f, true);
        node_sealed.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).OnComplete(() => { node_sealed.DOKill(); });
    }

    void OpenAnim()
    {
        seq.Restart();
    }









    /// <summary>
    /// The first packet opens without an ad. Later ones wait for the reward ad to raise Ad_Red.
    /// </summary>
    void ClickOpen()
    {
        if (NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.AD_RED_COUNT) == 0)
        {
            OpenRed();
            UMMgr.UMEvent1("firstred_open");
        }
        else
            AdMgr.ShowRewardAd(AdKey.Red);
    }

    void ClickClaimAgain()
    {
        // Recomputed before the ad, because OpenRed credits whatever redCount holds when Ad_Red
        // arrives. States 3 and 2 use their own ad placements and all others use "Red".
        redCount = NormalSingleton<UserMgr>.Instance.LuckyRed != 0 ? NormalSingleton<UserMgr>.Instance.LuckyRed : NormalSingleton<UserMgr>.Instance.GetRedByRedAdCount();
        if (NormalSingleton<UserMgr>.Instance.redEndState == 3)
        {
            AdMgr.ShowRewardAd(AdKey.Red_duanan);

        }
        else if (NormalSingleton<UserMgr>.Instance.redEndState == 2)
        {
            AdMgr.ShowRewardAd(AdKey.Red_caitu);

        }
        else
        {
            AdMgr.ShowRewardAd(AdKey.Red);
        }
    }

    void ClickTixian()
    {
        if (isNewVisitorRed)
        {
            UMMgr.UMEvent1("firstred_100_withdraw");
            NormalSingleton<DataMgr>.Instance.Set<int>("isFirstRedOpenWallet", 1);
        }
        // Cleared so the same LuckyRed is neither shown nor credited again on the next Enable.
        NormalSingleton<UserMgr>.Instance.LuckyRed = 0;
        NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_WALLET, 0, true);
        AdMgr.CleanNative();
    }
    bool isNewVisitorRed;
    bool isOpened;
    void ClickClose1()
    {
        isOpened = false;
        NormalSingleton<UserMgr>.Instance.LuckyRed = 0;
        if (isNewVisitorRed)
        {
            UMMgr.UMEvent1("firstred_close");
        }
        // Closing the sealed packet after a normal level (state 1) or a picture-guess level (state
        // 2), at or past its interstitial start level, counts as a skipped ad.
        if (NormalSingleton<UserMgr>.Instance.GameLv >= AdMgr.ad_inter_lv && NormalSingleton<UserMgr>.Instance.redEndState == 1)
        {
            NormalSingleton<UserMgr>.Instance.skipAdCount++;
            Debug.Log("当前等级" + NormalSingleton<UserMgr>.Instance.GameLv + "/累计跳过次数:" + NormalSingleton<UserMgr>.Instance.skipAdCount);
            Debug.Log("普通关卡第" + AdMgr.ad_inter_lv + "关开始有插屏广告");
        }
        if (NormalSingleton<UserMgr>.Instance.GuessLv >= AdMgr.ad_inter_lv_guess && NormalSingleton<UserMgr>.Instance.redEndState == 2)
        {
            NormalSingleton<UserMgr>.Instance.skipAdCount_guess++;
            Debug.Log("当前看图猜等级" + NormalSingleton<UserMgr>.Instance.GuessLv + "/累计跳过次数:" + NormalSingleton<UserMgr>.Instance.skipAdCount_guess);
            Debug.Log("看图猜第" + AdMgr.ad_inter_lv_guess + "关开始有插屏广告");
        }
        AdMgr.CleanNative();
        AdMgr.HideBannerAd();
        Close();
        // Must run after the skip counting above, since it clears redEndState.
        CheckEndRed();
    }

    void ClickClose2()
    {
        if (isNewVisitorRed) { 
            UMMgr.UMEvent1("firstred_100_close");
        }
        isOpened = true;
        NormalSingleton<UserMgr>.Instance.LuckyRed = 0;
        AdMgr.CleanNative();
        AdMgr.HideBannerAd();
        Close();
        CheckEndRed();
    }

    /// <summary>
    /// Opens the screen that follows the pending end state, then resets the state to 0 so it runs
    /// once. Other values only reset it.
    /// </summary>
    void CheckEndRed()
    {
        switch (NormalSingleton<UserMgr>.Instance.redEndState)
        {
            case 1:
                NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_END, 0, true);
                break;
            case 2:
                NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_END_GUESS, 0, true);
                break;
            case 3:
                // Expects a ViewLevelDuanan already open under the view parent.
                NormalSingleton<UIMgr>.Instance.ViewParent.GetComponentInChildren<ViewLevelDuanan>().Reward();
                break;
            case 0:
                break;
        }
        NormalSingleton<UserMgr>.Instance.redEndState = 0;
    }
}

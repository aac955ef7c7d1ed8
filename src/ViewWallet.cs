using UnityEngine;
using UnityEngine.UI;

[BindPrefabV(Paths.VIEW_WALLET)]
public class ViewWallet : ViewBase
{
    Text text_red;
    ToggleGroup toggleGroup;
    public override void InitUI()
    {
        Util.Get("node_top/text_title").Text.text = "我的钱包";
        Util.Get("node_top/text_red").Text.text = string.Format("可{0}金额（元）",GameConst.RED_tixian);
        Util.Get("node_top/btn_img_txjilu/text_txjilu").Text.text = string.Format("{0}记录",GameConst.RED_tixian);
        Util.Get("node_tx/text_txInfo").Text.text = string.Format("{0}金额",GameConst.RED_tixian);
        Util.Get("node_info/text_title").Text.text =  "说明";
        Util.Get("node_info/text_txNeeddesc").Text.text =  string.Format("1.由于微信{0}需要实名制。非实名用户账户无法支持{1}，请务必将{2}的微信号进行实名认证。\n2.“新人专享”福利，每个账号仅可享受1次\n3.每日可申请{3}1次，若当日限额已满，请次日申请",GameConst.RED_zhifu,GameConst.RED_tixian,GameConst.RED_tixian,GameConst.RED_tixian);
        Util.Get("btn_claim/text_btn").Text.text = string.Format("立即{0}",GameConst.RED_tixian);
        text_red = Util.Get("node_top/text_red_count").Text;
    }

    public override void InitBtn()
    {
        Util.Get("node_top/btn_img_close").AddListener(ClickBack);
        Util.Get("node_top/btn_img_txjilu").AddListener(ClickTiXianJiLu);
        Util.Get("btn_claim").AddListener(ClickTiXian);
    }
    /// <summary>
    /// ViewRed sets 1 when a first-packet player withdraws. Enable reads it and then stores 2, so
    /// withdraw_display and withdraw_close fire on that first wallet visit only.
    /// </summary>
    bool isFirstRedOpenWallet;
    public override void Enable()
    {
        // The balance is in hundredths of a yuan: 15000 shows as 150.
        text_red.text = (NormalSingleton<UserMgr>.Instance.Red / 100f).ToString();
        isFirstRedOpenWallet = NormalSingleton<DataMgr>.Instance.Get<int>("isFirstRedOpenWallet") == 1;
        NormalSingleton<DataMgr>.Instance.Set<int>("isFirstRedOpenWallet", 2);
        if (isFirstRedOpenWallet) {
            UMMgr.UMEvent1("withdraw_display");
        }
    }

    void ClickBack()
    {
        if (isFirstRedOpenWallet)
        {
            UMMgr.UMEvent1("withdraw_close");
        }
        AdMgr.HideBannerAd();
        Close();
        // Continues to the pending end-of-level screen, as ViewRed.CheckEndRed does, then clears
        // the state.
        CheckEndRed();
    }

    void CheckEndRed()
    {
        switch (NormalSingleton<UserMgr>.Instance.redEndState)
        {
            case 1:
                NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_END,0,true);
                break;
            case 2:
                NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_END_GUESS, 0, true);
                break;
            case 3:
                NormalSingleton<UIMgr>.Instance.ViewParent.GetComponentInChildren<ViewLevelDuanan>().Reward();
                break;
            case 0:
                break;
        }
        NormalSingleton<UserMgr>.Instance.redEndState = 0;
    }

    void ClickTiXianJiLu()
    {
        NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_TIXIANJILU, 0, false);
    }

    void ClickTiXian()
    {
        // The word is picked by index from the same character table that CharSP uses.
        NormalSingleton<UIMgr>.Instance.ShowTip(string.Format("您的余额不足，请继续努力赚{0}吧","提红现包元金支账付包钱到零账额养钱龙赚"[16]),40,0,Vector3.zero,true);
    }
}

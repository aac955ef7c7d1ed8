/*
 * Panel that refills energy by rewarded ad or by paying GameConst.DESIGN_AD_COST coins. Both
 * buttons do nothing while Energy is at least 20, and a per-second check started in Init grays the
 * ad button then. The ad path ends when an Ad_AddEnergy broadcast reaches AddEnergy, which grants
 * 20 energy and closes the panel. The coin path deducts the cost and calls AddEnergy directly.
 */
using UnityEngine;
using UnityEngine.UI;

[BindPrefabV(Paths.VIEW_ADDENERGY)]
public class ViewAddEnergy : ViewBase
{
    public override void InitUI()
    {
        Util.Get("node/text_title").Text.text = "看视频得体力";
        Util.Get("node/text_tip").Text.text = "看一个30秒的小视频可获得";
        Util.Get("node/btn_ad/text_btn").Text.text = "体力回满";
        Util.Get("node/btn_coin/text_btn").Text.text = "体力回满";
        Util.Get("node/btn_coin/text_coin").Text.text = GameConst.DESIGN_AD_COST.ToString();
    }

    public override void InitBtn()
    {
        Util.Get("node/btn_ad").AddListener(ClickAd);
        Util.Get("node/btn_coin").AddListener(ClickCoin);
        Util.Get("node/btn_close").AddListener(ClickClose);
    }

    public override void Init()
    {
        // Runs at once and then every second, so the gray state follows energy changes.
        InvokeRepeating("RefreshBtn", 0, 1);
    }

    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Ad_AddEnergy, AddEnergy);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ad_AddEnergy, AddEnergy);
    }

    private void AddEnergy()
    {
        NormalSingleton<UserMgr>.Instance.ChangeEnergy(20, true);
        Close();
    }

    private void RefreshBtn()
    {
        Util.Get("node/btn_ad").Img.color = NormalSingleton<UserMgr>.Instance.Energy >= 20 ? Color.gray : Color.white;
    }

    private void ClickAd()
    {
        // At Energy 20 or more the refill is refused; at 15, for example, the ad plays and the
        // reward arrives later through Ad_AddEnergy.
        if (NormalSingleton<UserMgr>.Instance.Energy >= 20) return;

        AdMgr.ShowRewardAd(AdKey.AddEnergy);
    }

    private void ClickCoin()
    {
        if (NormalSingleton<UserMgr>.Instance.Energy >= 20) return;
        if (NormalSingleton<UserMgr>.Instance.Coin >= GameConst.DESIGN_AD_COST)
        {
            NormalSingleton<UserMgr>.Instance.ChangeCoin(-GameConst.DESIGN_AD_COST);
            AddEnergy();
        }
        else
        {
            UIMgr.Instance.ShowTip("元宝不足", 40);
        }
    }

    private void ClickClose()
    {
        Close();
    }
}

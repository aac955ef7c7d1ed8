/*
 * Reward popup whose even type grants energy and odd type coins. Closing grants the base amount, 1
 * energy or 4 coins; the double button plays a Fly reward ad, and the Ad_Fly event grants twice
 * that, 2 or 8, and closes the view. Either path clears the native ad shown by Init.
 */
using UnityEngine;
using DG.Tweening;

[BindPrefabV(Paths.VIEW_FLY)]
public class ViewFly : ViewBase
{
    int type;
    public override void InitUI()
    {
        Util.Get("btn_double/text_btn").Text.text = "翻倍获得";
        Util.Get("Img_Light").Trans.DORotate(new Vector3(0, 0, -180), 5).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
    }
    public override void InitBtn()
    {
        Util.Get("btn_close").AddListener(ClickClose);
        Util.Get("btn_double").AddListener(ClickAd);
    }

    public void Init(int type)
    {
        this.type = type;
        // Only parity counts, so type 3 acts like type 1.
        Util.Get("img_energy").SetActive(type % 2 == 0);
        Util.Get("img_coin").SetActive(type % 2 == 1);
        Util.Get("text_tip").Text.text = type % 2 == 0 ? "获得1体力" : "获得4元宝";
        AdMgr.ShowNativeAd(0);
    }

    void ClickAd()
    {
        AdMgr.ShowRewardAd(AdKey.Fly);
    }

    void Ad_Fly()
    {
        if (type % 2 == 0)
        {
            UserMgr.Instance.ChangeEnergy(2,true);
        }
        else
        {
            UserMgr.Instance.ChangeCoin(8);
        }
        AdMgr.CleanNative();
        Close();
    }

    void ClickClose()
    {
        if (type % 2 == 0)
        {
            UserMgr.Instance.ChangeEnergy(1,true);
        }
        else
        {
            UserMgr.Instance.ChangeCoin(4);
        }
        AdMgr.CleanNative();
        Close();
    }

    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Ad_Fly, Ad_Fly);
    }
    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ad_Fly, Ad_Fly);
    }
}

/*
 * Shows and grants one prize from the lucky wheel. Init(type, count) toggles the coin or tip icon,
 * labels the amount and credits it at once: type 0 as coins, any other type as tips. A native ad
 * is shown on Init and cleared when either button closes the view. Each call to Init grants the
 * prize again.
 */
using UnityEngine;
using UnityEngine.UI;

[BindPrefabV(Paths.VIEW_LUCKY_CONFIRM)]
public class ViewLuckyConfirm : ViewBase
{
    public override void InitUI()
    {
        Util.Get("node/text_title").Text.text = "恭喜获得";
    }

    public void Init(int type, int count)
    {
        Util.Get("node/img_coin").SetActive(type == 0);
        Util.Get("node/img_tip").SetActive(type == 1);


        if (type == 0)
        {
            Util.Get("node/text_count").Text.text = $"元宝x{count}";
            UserMgr.Instance.ChangeCoin(count);
        }
        else
        {
            Util.Get("node/text_count").Text.text = $"提示x{count}";
            MonoSingleton<AudioMgr>.Instance.PlayAudio("ItemGet", 1, false);
            UserMgr.Instance.TipCount+= count;
        }
        AdMgr.ShowNativeAd(0);
    }

    public override void InitBtn()
    {
        Util.Get("node/btn_close").AddListener(ClickClose);
        Util.Get("node/btn_confirm").AddListener(ClickClose);
    }

    private void ClickClose()
    {
        AdMgr.CleanNative();
        Close();
    }
}

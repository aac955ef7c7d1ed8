/*
 * Reward popup that both applies a grant and shows it. Init's type picks the visible icon and the
 * resource that receives count: 0 coins, 1 hints, 2 energy. It then shows a native ad, which both
 * buttons clear before closing.
 */
using __AD__;
using UnityEngine;

/// <summary>
/// 获取 界面
/// </summary>
[BindPrefabV(Paths.VIEW_CONFIRM)]
public class ViewConfirm : ViewBase
{
    #region 参数
    UnityEngine.UI.Text text_count;
    #endregion

    #region 初始化
    public override void InitUI()
    {
        Util.Get("node/text_title").Text.text = "恭喜获得";
        text_count = Util.Get("node/text_count").Text;
    }

    public void Init(int type, int count)
    {
        Util.Get("node/img_coin").SetActive(type == 0);
        Util.Get("node/img_tip").SetActive(type == 1);
        Util.Get("node/img_energy").SetActive(type == 2);

        // Any other type hides all three icons, leaves the text and resources unchanged, and still
        // shows the native ad.
        switch (type)
        {
            case 0:
                text_count.text = string.Format("元宝x{0}", count);
                NormalSingleton<UserMgr>.Instance.ChangeCoin(count);
                break;
            case 1:
                MonoSingleton<AudioMgr>.Instance.PlayAudio("ItemGet");
                text_count.text = string.Format("提示x{0}", count);
                NormalSingleton<UserMgr>.Instance.TipCount += count;
                break;
            case 2:
                text_count.text = string.Format("体力x{0}", count);
                // Energy goes through ChangeEnergy with true here, while ViewEnd.ClickNext calls
                // the same method with false before starting a level.
                NormalSingleton<UserMgr>.Instance.ChangeEnergy(count, true);
                break;
        }
        
        AdMgr.ShowNativeAd(AdScene.开宝箱弹出);

    }
    #endregion

    #region 按钮点击事件
    public override void InitBtn()
    {
        Util.Get("node/btn_close").AddListener(ClickClose);
        Util.Get("node/btn_confirm").AddListener(ClickClose);
    }
    #endregion

    #region 按钮点击
    void ClickClose()
    {
        AdMgr.CleanNative();
        Close();
    }
    #endregion


}

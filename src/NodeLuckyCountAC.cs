/*
 * Shows two ways to earn lucky-draw chances: up to three reward ads, and a red-envelope task whose
 * progress rises one step per five DailyRedAdCount, up to six. Each row redraws on its own
 * ActivityMgr change event; the ad button plays an AC_GetLuckyCountByAd reward ad while fewer than
 * three have been watched and the activity is not masked.
 */
using UnityEngine;

public class NodeLuckyCountAC : UIUtilBase
{
    private void Awake()
    {
        EventCenter.AddListener(EventType.AC_LuckyCountByAdChange, RefreshLuckyCountByAd);
        EventCenter.AddListener(EventType.AC_LuckyCountByRedChange, RefreshLuckyCountByRed);
    }

    void Start()
    {
        Util.Get("node_cell/Cell_ad/btn_ad").AddListener(ClickAd);
        RefreshLuckyCountByAd();
        RefreshLuckyCountByRed();
    }

    void ClickAd()
    {
        if (!ActivityMgr.Instance.isCanClickBtn)
            return;
        if (ActivityMgr.Instance.LuckyCountByAd<3)
        {
            AdMgr.ShowRewardAd(AdKey.AC_GetLuckyCountByAd);
        }
    }

    void RefreshLuckyCountByAd()
    {
        Util.Get("node_cell/Cell_ad/text_desc").Text.text = string.Format("观看视频({0}/3)", ActivityMgr.Instance.LuckyCountByAd);
        // From three ads on, btn_ad is hidden and btn_ad1 is shown in its place.
        Util.Get("node_cell/Cell_ad/btn_ad").SetActive(ActivityMgr.Instance.LuckyCountByAd < 3);
        Util.Get("node_cell/Cell_ad/btn_ad1").SetActive(ActivityMgr.Instance.LuckyCountByAd >= 3);
    }
    void RefreshLuckyCountByRed()
    {
        // Progress is DailyRedAdCount / 5 in integer division, capped at 6: 17 shows 3, 40 shows
        // 6; the status text switches once it reaches 6.
        Util.Get("node_cell/Cell_red/text_desc").Text.text = string.Format("打开5个{0}({1}/6)", GameConst.RED_hongbao, ActivityMgr.Instance.DailyRedAdCount/5> 6?6: ActivityMgr.Instance.DailyRedAdCount / 5);
        Util.Get("node_cell/Cell_red/btn_ad/text_btn_red").Text.text = ActivityMgr.Instance.DailyRedAdCount / 5 >= 6 ? "已完成" : "未完成";
    }
    private void OnDestroy()
    {
        EventCenter.RemoveListener(EventType.AC_LuckyCountByAdChange, RefreshLuckyCountByAd);
        EventCenter.RemoveListener(EventType.AC_LuckyCountByRedChange, RefreshLuckyCountByRed);
    }
}

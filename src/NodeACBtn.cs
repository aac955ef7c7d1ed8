/*
 * Drives a button that shows the lucky-draw count as a badge and opens the phone-activity view
 * when clicked. The badge refreshes on every enable and whenever AC_LuckyCountChange is broadcast,
 * and the listener added in Awake is removed in OnDestroy.
 */
using UnityEngine;
using DG.Tweening;

public class NodeACBtn : UIUtilBase
{
    private void Awake()
    {
        EventCenter.AddListener(EventType.AC_LuckyCountChange, RefreshLuckyCount);
        Util.Self.AddListener(ClickBtn);
        // Pulses the phone image up to 1.1 over half a second, forever; Yoyo reverses each loop so
        // it grows and shrinks in turn.
        Util.Get("img_phone").Trans.DOScale(new Vector3(1.1f, 1.1f), 0.5f).SetLoops(-1, LoopType.Yoyo);
    }

    private void OnEnable()
    {
        RefreshLuckyCount();
    }

    void RefreshLuckyCount()
    {
        Util.Get("img_red").SetActive(ActivityMgr.Instance.LuckyCount>0);
        Util.Get("img_red/text_count").Text.text = ActivityMgr.Instance.LuckyCount.ToString();
    }

    void ClickBtn()
    {
        AdMgr.HideBannerAd();
        UIMgr.Instance.HideGuide();
        UIMgr.Instance.Show(Paths.VIEW_GET_PHONE, 0, false, null);
    }

    private void OnDestroy()
    {
        EventCenter.RemoveListener(EventType.AC_LuckyCountChange, RefreshLuckyCount);
    }
}

/*
 * A red-packet button shows either the money balance or the animated red icons, depending on
 * UserMgr.IsRedActive. It refreshes on enable and on ChangeRed and ChangeRedActive events.
 * Listeners are added in Awake and removed in OnDestroy. A click hides the banner ad and opens the
 * red view.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NodeRedBtn : UIUtilBase
{
    private Transform imgred;
    void Awake()
    {
        RegisterEvent();
        Util.Self.AddListener(ClickRed);
        InitAnim();
    }

    private void InitAnim()
    {
        // Starting at -20 degrees makes the yoyo rotation swing between -20 and -40.
        Util.Get("img_red").Trans.localRotation = Quaternion.Euler(0, 0, -20);
        var seq = DOTween.Sequence();
        // Four 0.15 s yoyo loops take 0.6 s, which is where the scale pulse is inserted. The pulse
        // takes 2 × 0.2 s, then a 0.1 s gap follows, and SetLoops(-1) repeats the whole sequence
        // forever.
        seq.Append(Util.Get("img_red").Trans.DORotate(new Vector3(0, 0, -40), 0.15f).SetLoops(4, LoopType.Yoyo));
        seq.Insert(0.6f,Util.Get("img_red").Trans.DOScale( new Vector3(1.2f, 1.2f), 0.2f).SetLoops(2, LoopType.Yoyo));
        seq.AppendInterval(0.1f);
        seq.SetLoops(-1);
    }

    private void OnEnable()
    {
        RefreshRed();
        RefreshRedActive();
    }

    private void RefreshRed()
    {
        // Red is divided by 100f, so a stored 150 displays as "1.5元".
        Util.Get("img_money/text_red").Text.text = NormalSingleton<UserMgr>.Instance.Red/100f + "元";
    }

    private void RefreshRedActive()
    {
        Util.Get("img_money").SetActive(NormalSingleton<UserMgr>.Instance.IsRedActive);
        Util.Get("img_red").SetActive(!NormalSingleton<UserMgr>.Instance.IsRedActive);
        Util.Get("img_red2").SetActive(!NormalSingleton<UserMgr>.Instance.IsRedActive);
    }

    private void ClickRed()
    {
        AdMgr.HideBannerAd();
        NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_RED, 0, false, null);
    }

    private void OnDestroy()
    {
        RemoveEvent();
    }

    #region 事件投递

    public void RegisterEvent()
    {
        EventCenter.AddListener(EventType.ChangeRed, RefreshRed);
        EventCenter.AddListener(EventType.ChangeRedActive, RefreshRedActive);
    }

    public void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.ChangeRed, RefreshRed);
        EventCenter.RemoveListener(EventType.ChangeRedActive, RefreshRedActive);
    }

    #endregion
}

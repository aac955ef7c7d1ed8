/*
 * Shows progress toward a red-part exchange out of 100 and redraws the bar on
 * AC_RedPartCountChange. The claim button, when not masked, only shows a shortage tip, whatever
 * the count.
 */
using UnityEngine;

public class NodeRedAC : UIUtilBase
{
    private void Awake()
    {
        EventCenter.AddListener(EventType.AC_RedPartCountChange, RefreshBar);
        Util.Get("btn_ad").AddListener(ClickClaim);
    }

    void Start()
    {
        Util.Get("img_title/text_title").Text.text = string.Format("{0}兑换", GameConst.RED_hongbao);
        Util.Get("img_tip/text_tip").Text.text = string.Format("50元{0}", GameConst.RED_hongbao);
        RefreshBar();
    }

    void ClickClaim()
    {
        if (!ActivityMgr.Instance.isCanClickBtn)
            return;
        UIMgr.Instance.ShowTip("红包碎片不足，请继续努力");
    }

    void RefreshBar()
    {
        Util.Get("text_bar").Text.text = string.Format("{0}/100",ActivityMgr.Instance.RedPartCount);
        // Fill is the count over 100, e.g. 35 parts gives 0.35; Image.fillAmount clamps to 0..1.
        Util.Get("img_bar").Img.fillAmount = ActivityMgr.Instance.RedPartCount /100f;
    }
    private void OnDestroy()
    {
        EventCenter.RemoveListener(EventType.AC_RedPartCountChange, RefreshBar);
    }
}

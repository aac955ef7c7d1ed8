/*
 * Host view of the phone-exchange activity: shows phone-part progress out of 100 and sets the
 * shared isCanClickBtn flag that the activity's buttons check before acting. SetMask(true) clears
 * the flag during a lucky draw and SetMask(false) restores it, while Enable sets it to true on
 * each show. ShowConfirm activates the NodeConfirm child and passes it the reward, which that node
 * applies.
 */
using UnityEngine;

[BindPrefabV(Paths.VIEW_GET_PHONE)]
public class ViewGetPhone : ViewBase
{
    UIUtilData content;
    public override void InitUI()
    {
    }

    public override void InitBtn()
    {
        Util.Get("node_top/btn_close").AddListener(ClickClose);
        Util.Get("node_top/img_bg/text_address").AddListener(ClickAddress);
        Util.Get("node_top/img_bg/btn_get").AddListener(ClickGetPhone);
        Util.Get("node_top/img_bg/btn_info").AddListener(ClickACInfo);
    }

    public override void Init()
    {
        RefreshPhonePartCount();
    }
    public override void Enable()
    {

        // Buttons start usable on every show, whatever a draw left in the flag.
        ActivityMgr.Instance.isCanClickBtn = true;
        RefreshPhonePartCount();
    }

    public void ShowConfirm(int type,int count)
    {
        // Activated before Init, so on its first show the node's Awake has run and its buttons are
        // wired before the reward is applied.
        Util.Get("NodeConfirm").SetActive(true);
        Util.Get("NodeConfirm").Trans.GetComponent<NodeConfirmAC>().Init(type,count);
    }
    public void HideConfirm()
    {
        Util.Get("NodeConfirm").SetActive(false);
    }

    void RefreshPhonePartCount()
    {
        int count = ActivityMgr.Instance.PhonePartCount;
        Util.Get("node_top/img_bg/img_bg1/text_count").Text.text = string.Format("兑换进度：{0}/100", count);
        // Fill is count over 100, e.g. 40 parts gives 0.4.
        Util.Get("node_top/img_bg/img_bg1/img_bar").Img.fillAmount = count / 100f;
    }

    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.AC_PhonePartCountChange, RefreshPhonePartCount);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.AC_PhonePartCountChange, RefreshPhonePartCount);
    }

    public void SetMask(bool state)
    {
        ActivityMgr.Instance.isCanClickBtn = !state;
    }

    void ClickAddress()
    {
        if (!ActivityMgr.Instance.isCanClickBtn)
            return;
        // This and the get button show the same shortage tip without reading the count.
        UIMgr.Instance.ShowTip("手机碎片不足，请继续努力");
    }
    void ClickGetPhone()
    {
        if (!ActivityMgr.Instance.isCanClickBtn)
            return;
        UIMgr.Instance.ShowTip("手机碎片不足，请继续努力");
    }
    void ClickACInfo()
    {
        // The info and close buttons are likewise ignored while masked.
        if (ActivityMgr.Instance.isCanClickBtn)
            UIMgr.Instance.Show(Paths.VIEW_AC_INFO, 0, false, null);
    }

    void ClickClose()
    {
        if (ActivityMgr.Instance.isCanClickBtn)
            Close();
    }
}

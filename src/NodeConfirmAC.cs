/*
 * Reward confirmation panel: Init applies a reward to the activity or user counters and then fills
 * the panel to match, and both buttons only hide it. Type 0 adds red parts, 1 adds phone parts, 2
 * adds coins, and any other type grants nothing.
 */
using UnityEngine;
using DG.Tweening;

public class NodeConfirmAC : UIUtilBase
{
    int type;
    int count;

    private void Awake()
    {
        Util.Get("img_light").Trans.DORotate(new Vector3(0, 0, -180), 5).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
        Util.Get("btn_double").AddListener(ClickConfirm);
        Util.Get("btn_close").AddListener(ClickClose);
    }

    /// <summary>
    /// The reward is applied here and not on confirm, so each call grants it again and hiding the
    /// panel undoes nothing.
    /// </summary>
    public void Init(int type, int count)
    {
        this.type = type;
        this.count = count;
        if (type == 0)
        {
            ActivityMgr.Instance.RedPartCount += count;
        }
        else if(type == 1)
        {
            ActivityMgr.Instance.PhonePartCount += count;
        }
        else if (type == 2)
        {
            UserMgr.Instance.ChangeCoin(count);
        }
        Debug.Log("Signin_（确认界面init_end）");
        RefreshShow();
    }
    private void RefreshShow()
    {
        Debug.Log("Signin_（确认界面RefreshShow）");
        Util.Get("img_red").SetActive(type == 0);
        Util.Get("img_phone").SetActive(type == 1);
        Util.Get("img_coin").SetActive(type == 2);
        // Any type other than 0 or 1 gets the coin text.
        Util.Get("text_tip").Text.text = type == 0 ? string.Format("获得{0}碎片*{1}", GameConst.RED_hongbao, count) : type == 1 ? string.Format("获得手机碎片*{0}",count) : string.Format("获得元宝*{0}",count);
    }

    void ClickConfirm()
    {
        gameObject.SetActive(false);
    }

    void ClickClose()
    {
        gameObject.SetActive(false);
    }
}

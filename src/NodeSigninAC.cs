/*
 * Seven-day sign-in for the phone activity: signing in plays a reward ad, and the Ad_ACSignin
 * event grants that day's phone parts through ViewGetPhone.ShowConfirm and moves on to the next
 * day. SigninCount indexes SigninData, and SigninState is true while today's sign-in is still
 * open. The sign-in button shows only while both allow it; otherwise the signed-in button takes
 * its place.
 */
using UnityEngine;
using UnityEngine.UI;

public class NodeSigninAC : UIUtilBase
{

    private void Awake()
    {
        EventCenter.AddListener(EventType.Ad_ACSignin, Ad_ACSignin);
    }

    private void OnDestroy()
    {
        EventCenter.RemoveListener(EventType.Ad_ACSignin, Ad_ACSignin);
    }

    void Start()
    {
        InitCell();
        Util.Get("btn_signin").AddListener(ClickSignin);
    }
    private void OnEnable()
    {
        // Redraws on every enable, so the buttons match the current state each time the node is
        // shown.
        RefreshBtn();

    }
    void InitCell()
    {
        for (int i = 0; i < ActivityMgr.Instance.SigninData.Length; i++)
        {
            PoolMgr.Instance.OutPool(Paths.CELL_SIGNIN, Util.Get("node_cell/" + i).Trans).GetComponent<Cell_signin>().Init(i, ActivityMgr.Instance.SigninData[i]);
        }
    }

    void ClickSignin()
    {
        if (!ActivityMgr.Instance.isCanClickBtn)
            return;
        // After all 7 days the click does nothing; when today is already used, it shows a tip
        // instead.
        if (ActivityMgr.Instance.SigninCount<7 && ActivityMgr.Instance.SigninState==true)
        {
            AdMgr.ShowRewardAd(AdKey.AC_Signin);
        }
        else
        {
            if (!ActivityMgr.Instance.SigninState)
                UIMgr.Instance.ShowTip("今日已签到，请明日再来");
        }
    }

    void RefreshBtn()
    {
        if (ActivityMgr.Instance.SigninCount<7)
        {
            if (ActivityMgr.Instance.SigninState)
            {
                Util.Get("btn_signin").SetActive(true);
                Util.Get("btn_signined").SetActive(false);
            }
            else
            {
                Util.Get("btn_signin").SetActive(false);
                Util.Get("btn_signined").SetActive(true);
            }
        }
        else
        {
            Util.Get("btn_signin").SetActive(false);
            Util.Get("btn_signined").SetActive(true);
        }
    }

    void Ad_ACSignin()
    {
        Util.Get("btn_signin").Img.color = Color.gray;
        // Read before SigninCount is incremented, so the first sign-in pays SigninData[0].
        int phonePartCount = ActivityMgr.Instance.SigninData[ActivityMgr.Instance.SigninCount];
        GetComponentInParent<ViewGetPhone>().ShowConfirm(1,phonePartCount);
        ActivityMgr.Instance.SigninCount++;
        ActivityMgr.Instance.SigninState = false;
        RefreshBtn();
    }
}

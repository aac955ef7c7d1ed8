/*
 * Runs a lucky draw whose highlight cycles over eight positions. A click spends a stored chance,
 * or, with none left, plays a reward ad whose AC_LuckyAD event starts a draw and counts the ad.
 * Each draw fixes the prize index from ActivityMgr first; the Move coroutine then steps the
 * highlight through AC_LuckySelectAnim broadcasts to that index, and GetReward opens the confirm
 * view with that cell's type and count. SetMask on the parent ViewGetPhone blocks the activity's
 * buttons from the click until the reward view opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NodeLuckyAC : UIUtilBase
{
    /// <summary>
    /// Full laps before the stopping lap; 3 gives 24 steps before the highlight starts counting
    /// toward rewardIndex.
    /// </summary>
    int animRound = 3;
    int rewardIndex;

    private void Awake()
    {
        RegisterEvent();
        Util.Get("btn_start").AddListener(ClickLucky);
        InitCell();
        RefreshLuckyCount();
    }

    void InitCell()
    {
        // One pooled cell per prize entry, parented under node_cell/i, so the prefab needs a child
        // for each index.
        for (int i = 0; i < ActivityMgr.Instance.LuckyTypeData.Length; i++)
        {
            PoolMgr.Instance.OutPool(Paths.CELL_LUCKY_AC, Util.Get("node_cell/" + i).Trans).GetComponent<Cell_lucky_ac>().Init(i, ActivityMgr.Instance.LuckyTypeData[i], ActivityMgr.Instance.LuckyCountData[i]);
        }
    }

    void ClickLucky()
    {
        // The mask set below clears this flag, so a second click during a spin returns here.
        if (!ActivityMgr.Instance.isCanClickBtn)
            return;
        if (ActivityMgr.Instance.LuckyCount > 0)
        {
            ActivityMgr.Instance.LuckyCount -= 1;
            StartMove();
            GetComponentInParent<ViewGetPhone>().SetMask(true);
        }
        else
        {
            // With no chances and 3 ad draws already used, the click does nothing.
            if (ActivityMgr.Instance.LuckyCountByAd < 3)
            {
                AdMgr.ShowRewardAd(AdKey.AC_LuckyAD);
                GetComponentInParent<ViewGetPhone>().SetMask(true);
            }
        }
    }

    void RefreshLuckyCount()
    {
        // Shows remaining chances, or the ad prompt when none remain and fewer than 3 ads were
        // used; with no chances and no ads left it shows the zero count.
        string str = "";
        if (ActivityMgr.Instance.LuckyCount > 0)
        {
            str = string.Format("当前剩余{0}次机会", ActivityMgr.Instance.LuckyCount);
        }
        else if (ActivityMgr.Instance.LuckyCountByAd < 3)
        {
            str = "看视频抽1次";
        }
        else
        {
            str = string.Format("当前剩余{0}次机会", ActivityMgr.Instance.LuckyCount);
        }
        Util.Get("btn_start/text_btn").Text.text = str;
    }

    void StartMove()
    {
        rewardIndex = ActivityMgr.Instance.GetLuckyRewardIndex();
        this.StartCoroutine("Move");
    }

    void AC_LuckyAD()
    {
        ActivityMgr.Instance.LuckyCountByAd++;
        StartMove();
    }

    IEnumerator Move()
    {
        EventCenter.Broadcast(EventType.AC_LuckySelectAnim, 0, false);
        float interval = 0.1f;
        for (int i = 0; i < 8 * animRound + rewardIndex + 1; i++)
        {
            // With remaining = 8 * animRound + rewardIndex - i, the last 8 steps slow down as 0.02
            // + 0.03 * (8 - remaining): remaining 7 waits 0.05 s, the final step (remaining 0)
            // waits 0.26 s; every earlier step waits 0.1 s.
            interval = (8 * animRound + rewardIndex - i) < 8 ? (0.02f + 0.03f * (8 - (8 * animRound + rewardIndex - i))) : 0.1f;
            yield return new WaitForSeconds(interval);
            // Passes position i % 8 and true only on the final step; for rewardIndex below 8 that
            // step lands on rewardIndex, since (24 + r) % 8 = r.
            EventCenter.Broadcast(EventType.AC_LuckySelectAnim, i % 8, i == 8 * animRound + rewardIndex);
        }
        // Grants one second after the stop, with buttons still masked.
        Invoke("GetReward", 1);
    }

    /// <summary>
    /// Unmasks, then reads type and count from the drawn entry and hands them to ViewConfirmAC.Init
    /// once the view has been shown.
    /// </summary>
    void GetReward()
    {
        GetComponentInParent<ViewGetPhone>().SetMask(false);
        int type = ActivityMgr.Instance.LuckyTypeData[rewardIndex];
        int count = ActivityMgr.Instance.LuckyCountData[rewardIndex];
        UIMgr.Instance.Show(Paths.VIEW_CONFIRM_AC, 0, false, () =>
        {
            UIMgr.Instance.ViewParent.GetComponentInChildren<ViewConfirmAC>().Init(type, count);
        });
    }
    void RegisterEvent()
    {
        EventCenter.AddListener(EventType.AC_LuckyCountChange, RefreshLuckyCount);
        EventCenter.AddListener(EventType.AC_LuckyCountByAdChange, RefreshLuckyCount);
        EventCenter.AddListener(EventType.AC_LuckyAD, AC_LuckyAD);
    }
    void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.AC_LuckyCountChange, RefreshLuckyCount);
        EventCenter.RemoveListener(EventType.AC_LuckyCountByAdChange, RefreshLuckyCount);
        EventCenter.RemoveListener(EventType.AC_LuckyAD, AC_LuckyAD);
    }
    private void OnDestroy()
    {
        RemoveEvent();
    }
}

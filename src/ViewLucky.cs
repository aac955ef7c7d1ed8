/*
 * Runs a daily eight-sector prize wheel. A confirm press with chances left requests a rewarded ad.
 * The Ad_Lucky event then picks a sector and spins the table to it with DOTween; on completion it
 * uses up a chance and grants that sector's prize, either a red view via LuckyRed or a
 * ViewLuckyConfirm with coins or tips. isTurning locks both buttons while the wheel moves.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[BindPrefabV(Paths.VIEW_LUCKY)]
public class ViewLucky : ViewBase
{
    public Text text_count;

    /// <summary>
    /// One weight per sector, summing to 100. Sectors 0 and 3 have weight zero, so the weighted
    /// draw never lands on them; they are reached only through the first-spin cases in
    /// GetRandomIndexByWeight.
    /// </summary>
    int[] Array_int_weight = new int[] { 0, 20, 25, 0, 25, 10, 15, 5 };

    int rewardIndex;

    private Transform table;

    bool isTurning;
    public override void InitUI()
    {
        Util.Get("btn_confirm/text_btn").Text.text = "免费抽奖";
        text_count = Util.Get("text_count").Text;
        table = Util.Get("table").Trans;
    }

    public override void InitBtn()
    {
        Util.Get("btn_close").AddListener(ClickClose);
        Util.Get("btn_confirm").AddListener(ClickConfirm);
    }

    public override void Enable()
    {
        isTurning = false;
        // Resets the wheel to the zero angle that GetRandomAngleByIndex counts from.
        table.transform.localRotation= Quaternion.Euler(0, 0, 0);
        RefreshCount();
    }

    private void RefreshCount()
    {
        text_count.text = $"剩余次数：{DailyMgr.Instance.Count_Lucky}/{GameConst.COUNT_LUCKY}";
    }

    private void ClickClose()
    {
        if (isTurning)
            return;
        Close();
    }

    private void ClickConfirm()
    {
        if (isTurning)
            return;
        if (DailyMgr.Instance.Count_Lucky > 0)
        {
            AdMgr.ShowRewardAd(AdKey.Lucky);
        }
        else
        {
            UIMgr.Instance.ShowTip("今日次数已用尽", 40, 0f, default(Vector3), true);
        }
    }

    private void Ad_Lucky()
    {
        isTurning = true;
        rewardIndex = GetRandomIndexByWeight();
        var angle = GetRandomAngleByIndex(rewardIndex);
        // The rotation is zeroed and any running tween killed because WorldAxisAdd adds the angle
        // to the current orientation; starting from zero makes the final angle match the chosen
        // sector.
        table.transform.localRotation = Quaternion.Euler(0, 0, 0);
        table.DOKill();
        table.DOLocalRotate(new Vector3(0, 0, angle), 3, RotateMode.WorldAxisAdd).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            isTurning = false;
            Debug.Log("奖励" + (rewardIndex + 1));
            // A daily chance is only used up after the spin completes.
            DailyMgr.Instance.ChangeLuckyCount();
            RefreshCount();
            // Indexes 1, 4 and 6 grant 100, 300 and 500 coins (type 0); 2, 5 and 7 grant 1, 3 and
            // 5 tips (type 1); 0 and 3 set LuckyRed before opening the red view.
            // ViewLuckyConfirm.Init runs in the Show callback.
            switch (rewardIndex)
            {
                case 0:
                    UserMgr.Instance.LuckyRed = 46;
                    UIMgr.Instance.Show(Paths.VIEW_RED, 0, false, null);
                    break;
                case 1:
                    UIMgr.Instance.Show(Paths.VIEW_LUCKY_CONFIRM,2,false,()=> {
                        UIMgr.Instance.ViewParent.GetComponentInChildren<ViewLuckyConfirm>().Init(0, 100);
                    });
                    break;
                case 2:
                    UIMgr.Instance.Show(Paths.VIEW_LUCKY_CONFIRM, 2, false, () => {
                        UIMgr.Instance.ViewParent.GetComponentInChildren<ViewLuckyConfirm>().Init(1, 1);
                    });
                    break;
                case 3:
                    UserMgr.Instance.LuckyRed = 104;
                    UIMgr.Instance.Show(Paths.VIEW_RED, 0, false, null);
                    break;
                case 4:
                    UIMgr.Instance.Show(Paths.VIEW_LUCKY_CONFIRM, 2, false, () => {
                        UIMgr.Instance.ViewParent.GetComponentInChildren<ViewLuckyConfirm>().Init(0, 300);
                    });
                    break;
                case 5:
                    UIMgr.Instance.Show(Paths.VIEW_LUCKY_CONFIRM, 2, false, () => {
                        UIMgr.Instance.ViewParent.GetComponentInChildren<ViewLuckyConfirm>().Init(1, 3);
                    });
                    break;
                case 6:
                    UIMgr.Instance.Show(Paths.VIEW_LUCKY_CONFIRM, 2, false, () => {
                        UIMgr.Instance.ViewParent.GetComponentInChildren<ViewLuckyConfirm>().Init(0, 500);
                    });
                    break;
                case 7:
                    UIMgr.Instance.Show(Paths.VIEW_LUCKY_CONFIRM, 2, false, () => {
                        UIMgr.Instance.ViewParent.GetComponentInChildren<ViewLuckyConfirm>().Init(1, 5);
                    });
                    break;
            }
        });
    }

    /// <summary>
    /// Forced results come first: index 0 when Count_sumLogin is 1 and index 3 when it is 2, each
    /// only while Count_Lucky still equals its cap. Otherwise it walks the cumulative weights and
    /// returns the first index whose running total exceeds aim. Example: aim 47 passes totals 0,
    /// 20, 45 and 45, then stops at 70 and returns 4.
    /// </summary>
    private int GetRandomIndexByWeight()
    {
        if (DailyMgr.Instance.Count_sumLogin == 1&& DailyMgr.Instance.Count_Lucky == GameConst.COUNT_LUCKY)
        {
            return 0;
        }
        if (DailyMgr.Instance.Count_sumLogin == 2 && DailyMgr.Instance.Count_Lucky == GameConst.COUNT_LUCKY)
        {
            return 3;
        }

        int sectorNum = 0;
        int weightSum = 0;

        for (int i = 0; i < Array_int_weight.Length; i++)
        {
            weightSum += Array_int_weight[i];
        }

        // Int overload, so aim runs from 0 to weightSum minus 1.
        var aim = Random.Range(0, weightSum);

        int temp = 0;

        Debug.Log("随即权重" + aim);

        for (int i = 0; i < Array_int_weight.Length; i++)
        {
            temp += Array_int_weight[i];

            if (aim < temp)
            {
                break;
            }

            sectorNum++;
        }
        return sectorNum;
    }

    /// <summary>
    /// Each sector spans 45 degrees centred on index*45. The -22.5 offset plus 10 to 34 keeps the
    /// stop within -12.5 to +11.5 degrees of that centre, and 6 to 9 extra full turns add spin.
    /// Example: index 4, offset 20 and 7 turns give (int)2697.5 = 2697.
    /// </summary>
    private int GetRandomAngleByIndex(int index)
    {
        return (int)(-22.5f + index * 45 + Random.Range(10, 35) + 360 * Random.Range(6, 10));
    }

    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Ad_Lucky, Ad_Lucky);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ad_Lucky, Ad_Lucky);
    }
}

/*
 * Tracks daily login state and two per-day counters, and saves every change through DataMgr.
 * DT_CurLogin must be set before Init. DailyRefresh compares it with the saved day: a new day adds
 * a login and refills both counters from GameConst, and the same day restores the saved values.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyMgr : NormalSingleton<DailyMgr>
{
    private int DT_LastLogin = 0;
    /// <summary>
    /// The caller supplies the current day value; the saved day is compared against it as a whole
    /// int.
    /// </summary>
    public int DT_CurLogin = 0;
    // 累计登陆
    public int Count_sumLogin { get; private set; } = 0;
    
    private int _count_lucky = 0;
    public int Count_Lucky {
        get {
            return _count_lucky;
        }
        // Every assignment is saved and broadcasts ChangLuckyCount, including the refills and
        // restores inside DailyRefresh.
        private set {
            _count_lucky = value;
            NormalSingleton<DataMgr>.Instance.Set(DataKey.COUNT_LUCKY, _count_lucky);
            EventCenter.Broadcast(EventType.ChangLuckyCount);
        }
    }
    private int _count_duanan = 0;
    public int Count_Duanan {
        get {
            return _count_duanan;
        }
        private set {
            _count_duanan = value;
            NormalSingleton<DataMgr>.Instance.Set(DataKey.COUNT_DUANAN, _count_duanan);
        }
    }

    public void Init() {
        DailyRefresh();
    }

    public void DailyRefresh() {
        DT_LastLogin = NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.LAST_LOGIN_DAY_TIME);
        // Any difference counts as a new day, whether the value is larger or smaller. The new day
        // is saved so later refreshes on the same day take the else branch.
        if (DT_CurLogin != DT_LastLogin) {
            Debug.Log($"首次登陆:/本次登录时间：{DT_CurLogin}/上次登录时间：{DT_LastLogin}");
            ChangeSumLoginCount();
            DT_LastLogin = DT_CurLogin;
            NormalSingleton<DataMgr>.Instance.Set(DataKey.LAST_LOGIN_DAY_TIME, DT_LastLogin);
            Count_Lucky = GameConst.COUNT_LUCKY;
            Count_Duanan = GameConst.COUNT_DUANAN;
            NormalSingleton<ActivityMgr>.Instance.FirstLogin();
            
        }
        else {
            Debug.Log($"非首次登陆:/本次登录时间：{DT_CurLogin}/上次登录时间：{DT_LastLogin}");
            Count_sumLogin = NormalSingleton<DataMgr>.Instance.Get<int>("Count_sumLogin");
            Count_Lucky = NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.COUNT_LUCKY);
            Count_Duanan = NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.COUNT_DUANAN);
        }
    }

    private void ChangeSumLoginCount() {
        // A new day counts one more login; a same-day start reads the saved total in DailyRefresh.
        Count_sumLogin = NormalSingleton<DataMgr>.Instance.Get<int>("Count_sumLogin");
        Count_sumLogin++;
        NormalSingleton<DataMgr>.Instance.Set("Count_sumLogin", Count_sumLogin);
    }

    public void ChangeLuckyCount() {
        // Counters stop at 0; calling at 0 changes nothing and sends no broadcast.
        if (Count_Lucky > 0)
            Count_Lucky -= 1;
    }

    public void ChangeDuananCount() {
        if (Count_Duanan > 0)
            Count_Duanan -= 1;
    }
}

/*
 * Holds the player's progress and resources. Most values live in DataMgr under DataKey entries and
 * are read afresh on every get; most setters the UI follows also broadcast an EventType through
 * EventCenter. Energy is stored not as a count but as the timestamp at which it will be full, so
 * it refills without a running timer. Init must run before SetHeroList, and InitHeroFindList
 * before FindList is read. Level tasks are judged by comparing config lists with the stored rank,
 * house and game levels.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 玩家数据：关卡、资源、英雄、关任务，存于DataMgr
/// </summary>
public class UserMgr : NormalSingleton<UserMgr>
{
    private const int ENERGY_MAX = 20;//体力上限
    private const int ENERGY_CD = 300;//每点体力恢复秒数

    #region 状态
    public bool is_showedBanner;
    public bool isBannerHide;
    public bool isShowAD;
    public bool isGuessAddTip;
    public int skipAdCount;
    public int skipAdCount_guess;
    /// <summary>
    /// 红包关闭后去向：0-无，1-ViewEnd，2-ViewEndGuess，3-断案奖励
    /// </summary>
    public int redEndState;
    public int LuckyRed;
    public int CurHeroIndex;
    public int[] OwnedHeroList { get; private set; }
    public int[] FindList { get; private set; }

    private bool isRedActive;
    public bool IsRedActive
    {
        get { return isRedActive; }
        set
        {
            isRedActive = value;
            // Broadcasts on every set, even when the value does not change.
            EventCenter.Broadcast(EventType.ChangeRedActive);
        }
    }
    #endregion

    public void Init()
    {
        string str = DataMgr.Instance.Get<string>(DataKey.RES_HERO_LIST);
        // An empty save gives one zero count per configured hero.
        OwnedHeroList = string.IsNullOrEmpty(str) ? new int[ConfigDataMgr.Instance.list_hero.Count] : JsonConvert.DeserializeObject<int[]>(str);
    }

    /// <summary>
    /// 点将顺序：每个英雄8次，首次打乱后保存
    /// </summary>
    public void InitHeroFindList()
    {
        string str = DataMgr.Instance.Get<string>(DataKey.RES_FIND_LIST);
        if (!string.IsNullOrEmpty(str))
        {
            FindList = JsonConvert.DeserializeObject<int[]>(str);
            return;
        }
        // Eight entries per hero: i/8 maps 0–7 to hero 0 and 8–15 to hero 1. The shuffled order is
        // saved, so the same sequence survives restarts.
        FindList = new int[ConfigDataMgr.Instance.list_hero.Count * 8];
        for (int i = 0; i < FindList.Length; i++)
        {
            FindList[i] = i / 8;
        }
        Tool.SortRandom(FindList);
        DataMgr.Instance.Set(DataKey.RES_FIND_LIST, FindList);
    }

    public void SetHeroList(int index)
    {
        // The whole array is written back after each increment.
        OwnedHeroList[index]++;
        DataMgr.Instance.Set(DataKey.RES_HERO_LIST, OwnedHeroList);
    }

    #region 关卡
    public int GameLv
    {
        get { return DataMgr.Instance.Get<int>(DataKey.GAME_LV); }
    }

    public void SetGameLv(int lv)
    {
        DataMgr.Instance.Set(DataKey.GAME_LV, lv);
    }

    public void GameLvup()
    {
        SetGameLv(GameLv + 1);
    }

    public int GuessLv
    {
        get { return DataMgr.Instance.Get<int>(DataKey.GUESS_LV); }
    }

    public void GuessLvup()
    {
        DataMgr.Instance.Set(DataKey.GUESS_LV, GuessLv + 1);
    }
    #endregion

    #region 资源
    public int Coin
    {
        get { return DataMgr.Instance.Get<int>(DataKey.RES_COIN); }
    }

    public void ChangeCoin(int count)
    {
        // A negative count spends coins; nothing here keeps the total from going below zero.
        DataMgr.Instance.Set(DataKey.RES_COIN, Coin + count);
        EventCenter.Broadcast(EventType.ChangeCoin);
    }

    /// <summary>
    /// 单位：分
    /// </summary>
    public int Red
    {
        get { return DataMgr.Instance.Get<int>(DataKey.RES_RED); }
    }

    public void ChangeRed(int count)
    {
        DataMgr.Instance.Set(DataKey.RES_RED, Red + count);
        EventCenter.Broadcast(EventType.ChangeRed);
    }

    /// <summary>
    /// red.json第redAdCount项（超出取最后一项）的min到max之间
    /// </summary>
    public int GetRedByRedAdCount()
    {
        List<DataRed> list = ConfigDataMgr.Instance.list_red;
        // AD_RED_COUNT picks the row and is clamped to the last one, so with 5 rows and a count of
        // 7, row 4 is used. max + 1 makes max reachable, because the int Random.Range excludes its
        // upper bound.
        DataRed data = list[Mathf.Min(DataMgr.Instance.Get<int>(DataKey.AD_RED_COUNT), list.Count - 1)];
        return Random.Range(data.min, data.max + 1);
    }

    public void ChangeRedAdCount()
    {
        DataMgr.Instance.Set(DataKey.AD_RED_COUNT, DataMgr.Instance.Get<int>(DataKey.AD_RED_COUNT) + 1);
    }

    public int TipCount
    {
        get { return DataMgr.Instance.Get<int>(DataKey.RES_TIP_COUNT); }
        set
        {
            DataMgr.Instance.Set(DataKey.RES_TIP_COUNT, value);
            EventCenter.Broadcast(EventType.ChangeTipCount);
        }
    }

    public int FindCount
    {
        get { return DataMgr.Instance.Get<int>(DataKey.RES_FIND_COUNT); }
        set
        {
            DataMgr.Instance.Set(DataKey.RES_FIND_COUNT, value);
            EventCenter.Broadcast(EventType.ChangeFindCount);
        }
    }

    public int FindIndex
    {
        get { return DataMgr.Instance.Get<int>(DataKey.RES_FIND_INDEX); }
        set { DataMgr.Instance.Set(DataKey.RES_FIND_INDEX, value); }
    }
    #endregion

    #region 体力
    /// <summary>
    /// Energy_FullTime为体力回满的时间戳
    /// </summary>
    private int EnergyRemainTime
    {
        // Clamped at 0 once the full time has passed, so any past timestamp means full energy.
        get { return Mathf.Max(DataMgr.Instance.Get<int>(DataKey.RES_ENERGY_FULL_TIME) - Tool.GetCurTime(), 0); }
    }

    public int Energy
    {
        // Each started 300 s of remaining time counts as one missing point. For example, 650 s
        // remaining rounds up to 3 points, giving energy 17.
        get { return ENERGY_MAX - (EnergyRemainTime + ENERGY_CD - 1) / ENERGY_CD; }
    }

    /// <summary>
    /// 距下一点体力的秒数，满时为0
    /// </summary>
    public int NextEnergyNeedTime
    {
        // With 650 s remaining, (649 % 300) + 1 = 50 s until the next point. With exactly 600 s
        // remaining, the result is 300.
        get { return EnergyRemainTime == 0 ? 0 : (EnergyRemainTime - 1) % ENERGY_CD + 1; }
    }

    public void ChangeEnergy(int count, bool isAdd)
    {
        // Starts from the later of now and the stored full time. Spending 2 points when full
        // pushes the full time 600 s ahead. Adding more points than are missing sets a time in the
        // past, which EnergyRemainTime reads as 0, so energy stays at 20.
        int fullTime = Tool.GetCurTime() + EnergyRemainTime + (isAdd ? -count : count) * ENERGY_CD;
        DataMgr.Instance.Set(DataKey.RES_ENERGY_FULL_TIME, fullTime);
        EventCenter.Broadcast(EventType.ChangeEnergy);
    }
    #endregion

    #region 关任务
    private int RankLv
    {
        get { return DataMgr.Instance.Get<int>(DataKey.RANK_LV); }
    }

    private int HouseLv
    {
        get { return DataMgr.Instance.Get<int>(DataKey.HOUSE_LV); }
    }

    public DataEvent GetRank()
    {
        // The stored index is the current rank; 0 is the starting entry before any claim.
        return ConfigDataMgr.Instance.list_rank[RankLv];
    }

    public DataEvent GetHouse()
    {
        return ConfigDataMgr.Instance.list_house[HouseLv];
    }

    /// <summary>
    /// 晋升、换房在首页领取，点将到达即算领取
    /// </summary>
    private bool IsPassed(DataEvent data)
    {
        // Rank and house tasks pass when their index in their own list is no greater than the
        // stored level. An entry not found there gives -1 and so counts as passed. Any other type
        // passes once GameLv reaches need.
        if (data.type == 0) return ConfigDataMgr.Instance.list_rank.IndexOf(data) <= RankLv;
        if (data.type == 1) return ConfigDataMgr.Instance.list_house.IndexOf(data) <= HouseLv;
        return data.need <= GameLv;
    }

    /// <summary>
    /// 最近的未领取关任务；全部领取后为最后一个
    /// </summary>
    public DataEvent GetNearestEvent()
    {
        List<DataEvent> list = ConfigDataMgr.Instance.list_event;
        // Find returns null when every task has passed, so the last task is returned instead.
        return list.Find(data => !IsPassed(data)) ?? list[list.Count - 1];
    }

    /// <summary>
    /// 第一个need不小于当前关卡的关任务，没有则为null
    /// </summary>
    public DataEvent GetNextNearestEvent()
    {
        // Unlike GetNearestEvent, this ignores claims and compares need with GameLv for every
        // type.
        return ConfigDataMgr.Instance.list_event.Find(data => data.need >= GameLv);
    }

    /// <summary>
    /// 领取最近的晋升或换房
    /// </summary>
    public void SetPassEvent()
    {
        DataEvent data = GetNearestEvent();
        // Stores the claimed entry's index as the new level. For a nearest task of any other type,
        // nothing changes.
        if (data.type == 0) DataMgr.Instance.Set(DataKey.RANK_LV, ConfigDataMgr.Instance.list_rank.IndexOf(data));
        if (data.type == 1) DataMgr.Instance.Set(DataKey.HOUSE_LV, ConfigDataMgr.Instance.list_house.IndexOf(data));
    }
    #endregion
}

/*
 * Keeps the activity state (puzzle-piece counts, wheel spins, the daily red-packet ad count,
 * sign-in streak and sign-in state) in properties backed by DataMgr, so every read and write goes
 * straight to persisted storage. The setters of the count properties also broadcast an EventCenter
 * change event. The wheel draw rests on two reward sequences that are built, passed through
 * Tool.SortRandom and saved on first read, then replayed in order. GetLuckyRewardIndex picks a
 * reward type from a fixed daily schedule, takes the next value from the matching sequence and
 * maps the pair to a wheel slot. DailyRedAdCount also feeds LuckyCount, and FirstLogin seeds the
 * counters for a new player.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using Random = UnityEngine.Random;


/// <summary>
/// 活动模块：活动入口可由插件起始窗口添加，主城位置再继续布局
///     活动数据=》活动数据类
///     活动逻辑=》活动管理类
///     活动奖励=》奖励信息类
///     活动UI=》奖励Cell
///     活动红点=》活动入口预设；红点窗口发送广播=》监听Ad_ACDailyShow
///     活动倒计时==》活动入口预设=》Ad_ACDailyShow发送广播=》ActivityMgr开始读秒=》ActivityMgr发送活动倒计时1S
///     活动入口红点==》主系统发送红点广播，红点窗口=》活动入口预设容器（发送全局广播）=》监听Ad_ACDailyShow=》判断是否有奖励广播TimeTipPingRenew=》每日任务模块判断是否应该更新显示红点
/// 特点：存储信息并检验
/// </summary>
public class ActivityMgr : NormalSingleton<ActivityMgr>
{
    #region 活动数据
    // 手机奖励
    // 红包奖励
    // 运气转盘信息
    // 签到信息
    public readonly int[] SigninData = new int[7] { 5, 5, 5, 10, 10, 15, 20 };
    /// <summary>
    /// Wheel slot i shows type LuckyTypeData[i] with amount LuckyCountData[i]. GetLuckyRewardIndex
    /// must return a slot whose pair matches the drawn reward; for example, a red amount of 2 maps
    /// to slot 5.
    /// </summary>
    public readonly int[] LuckyTypeData = new int[8] { 0, 1, 1, 2, 0, 0, 1, 2 }; //奖励类型，0-红包，1-手机碎片，2-其他
    /// <summary>
    /// Paired with LuckyTypeData by index. The type-2 slots 3 and 7 both hold 100, the same value
    /// GetLuckyRewardIndex assigns to type 2.
    /// </summary>
    public readonly int[] LuckyCountData = new int[8] { 1, 5, 1, 100, 5, 2, 2, 100 };//奖励次数
    /// <summary>
    /// Indexed by TodayLuckyCount before it is incremented, so entry n is the type of the day's
    /// (n+1)th spin: spin 0 is a phone piece, spin 1 a red piece, spin 2 "other". Daily spins must
    /// stay below ten, because GetLuckyRewardIndex indexes this array directly.
    /// </summary>
    public readonly int[] LuckyDailyRewardType = new int[10] { 1, 0, 2, 0, 2, 2, 0, 1, 2, 2 }; //奖励类型，0-红包，1-手机碎片，2-其他

    /// <summary>
    /// Returns the phone-piece draw sequence. When the stored string is null or empty, it builds
    /// the twenty built-in values, saves them as JSON and returns them. Every later read
    /// deserializes the saved array, so the order is fixed per player and SumLuckyPhoneTimes walks
    /// it from the start.
    /// </summary>
    public int[] LuckyRewardPhoneData
    {
        get
        {
            string phoneString = NormalSingleton<DataMgr>.Instance.Get<string>(DataKey.LUCKY_REWARD_PHONE);
            if (string.IsNullOrEmpty(phoneString))
            {
                // Only the values 1, 2 and 5 appear, which are exactly the amounts
                // GetLuckyRewardIndex can map to a phone slot (2, 6 and 1). Any other value would
                // fall back to slot 0.
                int[] temp = new int[20] { 5, 2, 1, 2, 1, 1, 1, 1, 1, 2, 1, 1, 1, 2, 1, 1, 2, 1, 1, 1 };// 手机奖励
                // SortRandom runs before serialization, so whatever order it leaves is the order
                // that is persisted and replayed on later reads.
                Tool.SortRandom(temp);
                NormalSingleton<DataMgr>.Instance.Set(DataKey.LUCKY_REWARD_PHONE, JsonConvert.SerializeObject(temp));
                Debug.Log($"首次手机数据{JsonConvert.SerializeObject(temp)}");
                return temp;
            }
            else
            {
                Debug.Log($"非首次手机数据{phoneString}");
                return JsonConvert.DeserializeObject<int[]>(phoneString);
            }
        }
    }

    /// <summary>
    /// Same build-once-then-replay pattern as LuckyRewardPhoneData, here with 39 red-packet values.
    /// Each read of this property goes through DataMgr and JSON again.
    /// </summary>
    public int[] LuckyRewardRedData
    {
        get
        {
            string redString = NormalSingleton<DataMgr>.Instance.Get<string>(DataKey.LUCKY_REWARD_RED);
            if (string.IsNullOrEmpty(redString))
            {
                // Again limited to 1, 2 and 5, which map to red slots 0, 5 and 4.
                int[] temp = new int[39] {5, 2,2,5 ,5 ,2,5, 5,2,5,2,5,2, 2,1,2,5 ,2 ,2,2,1,5 ,2 ,2, 2,2,2,2,2,2,5 ,2,
             1,1 ,2 ,1 ,1 ,1 ,1}; // 红包奖励
                Tool.SortRandom(temp);
                NormalSingleton<DataMgr>.Instance.Set(DataKey.LUCKY_REWARD_RED, JsonConvert.SerializeObject(temp));
                Debug.Log($"首次红包数据{JsonConvert.SerializeObject(temp)}");
                return temp;
            }
            else
            {
                Debug.Log($"非首次红包数据{redString}");
                return JsonConvert.DeserializeObject<int[]>(redString);
            }
        }
    }


    #endregion
    #region 基础活动数据

    public int PhonePartCount
    {
        // Reads are clamped to 0..99, while the setter only blocks negatives. For example, a
        // stored 120 reads back as 99, and a stored -3 reads as 0.
        get { return Mathf.Min(Mathf.Max(NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.AC_PHONE_COUNT), 0), 99); }
        set
        {
            // A decrement below zero saves 0 instead of a negative count.
            value = Mathf.Clamp(value, 0, int.MaxValue);
            NormalSingleton<DataMgr>.Instance.Set(DataKey.AC_PHONE_COUNT, value);//可以直接获取，已经保存
            EventCenter.Broadcast(EventType.AC_PhonePartCountChange);
        }
    }

    public int RedPartCount
    {
        // Same read clamp of 0..99 as PhonePartCount, applied to the red-piece count.
        get { return Mathf.Min(Mathf.Max(NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.AC_RED_PART_COUNT), 0), 99); }
        set
        {
            value = Mathf.Clamp(value, 0, int.MaxValue);
            NormalSingleton<DataMgr>.Instance.Set(DataKey.AC_RED_PART_COUNT, value);//可以直接获取，已经保存
            EventCenter.Broadcast(EventType.AC_RedPartCountChange);
        }
    }

    public int LuckyCount
    {
        // No read clamp here, unlike the piece counts.
        get { return NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.AC_LUCKY_COUNT); }
        set
        {
            // Also raised from the DailyRedAdCount setter and from AdMgr's reward callback, so
            // AC_LuckyCountChange can fire from either of those paths.
            value = Mathf.Clamp(value, 0, int.MaxValue);
            NormalSingleton<DataMgr>.Instance.Set(DataKey.AC_LUCKY_COUNT, value);//可以直接获取，已经保存
            EventCenter.Broadcast(EventType.AC_LuckyCountChange);
        }
    }

    public int LuckyCountByAd
    {
        get { return NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.AC_LUCKY_COUNT_BY_AD); }
        set
        {
            // Capped at 3 on write. An increment from 3 saves 3 again and still broadcasts.
            value = Mathf.Clamp(value, 0, 3);
            NormalSingleton<DataMgr>.Instance.Set(DataKey.AC_LUCKY_COUNT_BY_AD, value);//可以直接获取，已经保存
            EventCenter.Broadcast(EventType.AC_LuckyCountByAdChange);
        }
    }

    public int DailyRedAdCount
    {
        get { return NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.DAILY_RED_COUNT); }
        set
        {
            value = Mathf.Clamp(value, 0, int.MaxValue);
            // Grants one spin whenever the new count is a multiple of five from 5 to 30, so at
            // most six spins per day come this way. For example, 9 to 10 grants a spin, and 34 to
            // 35 does not. The check uses the incoming value, so setting 0 (as FirstLogin does)
            // grants nothing. LuckyCount is raised before DAILY_RED_COUNT is saved.
            if (value % 5 == 0 && value != 0 && value <= 30) LuckyCount++;
            NormalSingleton<DataMgr>.Instance.Set(DataKey.DAILY_RED_COUNT, value);//可以直接获取，已经保存
            EventCenter.Broadcast(EventType.AC_LuckyCountByRedChange);
        }
    }

    public int SigninCount
    {
        get { return NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.AC_SIGNIN_COUNT); }
        set
        {
            // The streak range 0..7 matches the seven daily amounts in SigninData.
            value = Mathf.Clamp(value, 0, 7);
            NormalSingleton<DataMgr>.Instance.Set(DataKey.AC_SIGNIN_COUNT, value);//可以直接获取，已经保存
            Debug.Log("Signin_（设置SiginCount）+" + value);
            EventCenter.Broadcast(EventType.AC_SigninChange);
        } 
    }

    /// <summary>
    /// Stored inverted as an int. true is saved as 0 and false as 1, and the getter reports true
    /// only when the stored value is exactly 0.
    /// </summary>
    public bool SigninState //签到开关；0-可以签到；1-已经签到。
    {
        get { return NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.AC_SIGNIN_STATE) == 0; }
        set { NormalSingleton<DataMgr>.Instance.Set(DataKey.AC_SIGNIN_STATE, value ? 0 : 1); }
    }

    public int TodayLuckyCount
    {
        // Not clamped, and it indexes LuckyDailyRewardType, so it must be kept in 0..9.
        get { return NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.TODAY_LUCKY_TIMES); }
        set { NormalSingleton<DataMgr>.Instance.Set(DataKey.TODAY_LUCKY_TIMES, value); }
    }

    public int SumLuckyPhoneTimes
    {
        // Read cursor into LuckyRewardPhoneData. Once it equals the sequence length, phone spins
        // are redirected to type 2.
        get { return NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.SUM_LUCKY_PHONE_TIMES); }
        set { NormalSingleton<DataMgr>.Instance.Set(DataKey.SUM_LUCKY_PHONE_TIMES, value); }
    }

    public int SumLuckyRedTimes
    {
        // Read cursor into LuckyRewardRedData, with the same exhaustion rule as
        // SumLuckyPhoneTimes.
        get { return NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.SUM_LUCKY_RED_TIMES); }
        set { NormalSingleton<DataMgr>.Instance.Set(DataKey.SUM_LUCKY_RED_TIMES, value); }
    }

    /// <summary>
    /// 活动-第一次登录启动
    /// </summary>
    public void FirstLogin()
    {
        // Each assignment runs the property setter, so the change events for lucky count, ad spins
        // and red ads are broadcast here as well.
        LuckyCount = 1;
        LuckyCountByAd = 0;
        DailyRedAdCount = 0;
        TodayLuckyCount = 0;
        SigninState = true;
    }

    /// <summary>
    /// 返回获取的
    /// </summary>
    /// <returns></returns>
    public int GetLuckyRewardIndex()
    {
        // Reads the schedule entry, then advances the daily counter. For example, at
        // TodayLuckyCount 0 the type is 1 (phone) and the counter becomes 1.
        int randRewardType = LuckyDailyRewardType[TodayLuckyCount];
        TodayLuckyCount++;

        // An exhausted sequence downgrades the spin to type 2. For example, after 39 red draws
        // SumLuckyRedTimes is 39, which equals the length, so red spins become "other". Each check
        // reloads the sequence through its property.
        randRewardType = randRewardType == 0 && SumLuckyRedTimes >= LuckyRewardRedData.Length ? 2 : randRewardType;
        randRewardType = randRewardType == 1 && SumLuckyPhoneTimes >= LuckyRewardPhoneData.Length ? 2 : randRewardType;

        int rewardInfoValue = 0;
        switch (randRewardType)
        {
            case 0:
                Debug.Log($"第{SumLuckyRedTimes}次出红包碎片");
                // Takes the value at the cursor first, then advances the cursor, so the next red
                // spin reads the following entry.
                rewardInfoValue = LuckyRewardRedData[SumLuckyRedTimes];
                SumLuckyRedTimes++;
                break;
            case 1:
                Debug.Log($"第{SumLuckyPhoneTimes}次出手机碎片");
                rewardInfoValue = LuckyRewardPhoneData[SumLuckyPhoneTimes];
                SumLuckyPhoneTimes++;
                break;
            case 2:
                rewardInfoValue = 100;
                break;
        }

        // Maps the (type, value) pair back to the wheel slot whose LuckyTypeData/LuckyCountData
        // match. For example, red 5 gives slot 4 (type 0, count 5), and phone 2 gives slot 6. An
        // unlisted value leaves the slot at 0.
        int acLuckyIndex = 0;
        switch (randRewardType)
        {
            case 0:
                switch (rewardInfoValue)
                {
                    case 1:
                        acLuckyIndex = 0;
                        break;
                    case 2:
                        acLuckyIndex = 5;
                        break;
                    case 5:
                        acLuckyIndex = 4;
                        break;
                }
                break;
            case 1:
                switch (rewardInfoValue)
                {
                    case 1:
                        acLuckyIndex = 2;
                        break;
                    case 2:
                        acLuckyIndex = 6;
                        break;
                    case 5:
                        acLuckyIndex = 1;
                        break;
                }
                break;
            case 2:
                // Random.Range with int bounds excludes the upper bound, so this yields 0 or 1
                // with equal weight, choosing between slots 3 and 7, which both show type 2 with
                // 100.
                acLuckyIndex = Random.Range(0, 2) == 0 ? 3 : 7;
                break;
        }
        return acLuckyIndex;
    }

    #endregion

    #region 活动状态管理

    /// <summary>
    /// 是否点过按钮，防止双击
    /// </summary>
    public bool isCanClickBtn = true;//是否可点击退出

    #endregion
}

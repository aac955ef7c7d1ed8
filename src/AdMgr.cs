/*
 * Wraps the TopOn rewarded-video, banner, interstitial and native calls in static methods. When
 * noAd is set, most load and show calls are skipped, readiness checks report true, and
 * ShowRewardAd grants the reward at once. ShowRewardAd records adName, and RewardAdCallBack later
 * switches on that name to broadcast the matching event or update ActivityMgr counters, so only
 * the latest rewarded request is tracked. Interstitials are gated by UserMgr skip counters against
 * the ad_inter_* thresholds and by the timed-interstitial flag. Shown-ad counts are persisted
 * through DataMgr and reported through UMMgr.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 广告管理类
/// </summary>
public class AdMgr
{
    public static bool noAd = false;
    /// <summary>
    /// Overwritten by each ShowRewardAd call and read by RewardAdCallBack to decide which reward to
    /// grant.
    /// </summary>
    public static string adName = "";


    //广告开关配置              
    public static int ad_inter_cd = 2; //插屏广告点击次数
    public static int ad_inter_lv = 3;//这几关会出插屏
    public static int ad_inter_lv_guess = 1;//这几关会出插屏（看图识字）
    public static int ins_time_kg = 0;//定时插屏倒计时 开关(0.不开启，1.开启)
    public static int ins_time_interval = 30;//定时插屏间隔 
    /// <summary>
    /// ShowInterAd fires once UserMgr.skipAdCount reaches this value. With 2, the second counted
    /// skip triggers an interstitial.
    /// </summary>
    public static int ad_inter_red_cd = 2;//开始答题随机出插屏广告次数控制
    /// <summary>
    /// Threshold for ShowInterAdGuess, compared against skipAdCount_guess.
    /// </summary>
    public static int ad_inter_red_cd_guess = 2;//开始看图识字随机出插屏广告次数控制
    public static int ad_reward_time_cd = 20;//弹出标识时间冷却
    public static int ad_inter_curResultIndex = 0; //当前通过计数
    public static int ad_inter_curRedIndex = 0; //当前分享计数


    public static bool interReward = false;//进入插屏广告奖励
    /// <summary>
    /// Consumed in ShowInterAd, which clears it and asks GameMgr to restart the interstitial timer.
    /// </summary>
    public static bool isCanShowInter_Time = false; //定时插屏广告是否可以播放 
    #region 激励视频
    public static void ShowRewardAd(string name)
    {
        Debug.Log("播放广告" + name);
        adName = name;
        NormalSingleton<UserMgr>.Instance.isShowAD = true;
        // With noAd the callback runs synchronously, so the reward listeners fire inside this
        // call.
        if (noAd)
        {
            RewardAdCallBack();
            return;
        }
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (RewardAdIsReady())
            {
                TopOnReward.showVideo();
            }
            else
            {
                // When no video is ready, this only starts a load. Nothing is shown and no reward
                // is granted, so the caller has to request again.
                LoadRewardAd();
            }

        }
        else
        {
            // Without network only a tip is shown, and RewardAdCallBack is not reached.
            NormalSingleton<UIMgr>.Instance.ShowTip("网络连接失败!");
        }
    }

    public static void LoadRewardAd()
    {
        if (!noAd)
        {
            TopOnReward.loadVideo();
        }
    }

    public static bool RewardAdIsReady()
    {
        if (noAd) return true;
        return TopOnReward.isReady();
    }
    #endregion



    #region banner
    public static void LoadBannerAd()
    {
        if (!noAd)
        {
            TopOnBanner.loadBannerAd();
        }
    }
    public static void ReshowBannerAd()
    {
        if (!noAd)
        {
            TopOnBanner.reshowBannerAd();
        }
    }
    public static void HideBannerAd()
    {
        if (!noAd)
        {
            NormalSingleton<UserMgr>.Instance.isBannerHide = true;
            TopOnBanner.hideBannerAd();
        }
    }
    public static void RemoveBannerAd()
    {
        if (!noAd)
        {
            TopOnBanner.removeBannerAd();
        }
    }

    #endregion





    #region 插屏
    public static void LoadInterAd()
    {
        if (!noAd)
        {
            if (!TopOnInter.isReady())
            {
                TopOnInter.loadInterstitialAd();
            }
        }
    }

    public static void ShowInterAd()
    {
        if (noAd) return;
        // Two triggers can fire the ad: the skip counter reaching ad_inter_red_cd, or the timed
        // flag while ins_time_kg is 1.
        if (NormalSingleton<UserMgr>.Instance.skipAdCount >= ad_inter_red_cd || (isCanShowInter_Time && ins_time_kg == 1))
        {
            // Starts a load when nothing is ready, but showInterstitialAd is still called right
            // after it.
            if (!TopOnInter.isReady())
            {
                TopOnInter.loadInterstitialAd();
            }
            UMMgr.UMEvent("ins_total");
            NormalSingleton<UserMgr>.Instance.isShowAD = true;
            TopOnInter.showInterstitialAd();
            // The timed path clears its flag and restarts the timer, so it fires at most once per
            // timer cycle.
            if (isCanShowInter_Time && ins_time_kg == 1)
            {
                isCanShowInter_Time = false;
                MonoSingleton<GameMgr>.Instance.StartInterTime();
            }

            // The skip counter is reset only when it was one of the triggers. A show caused by the
            // timer alone leaves it unchanged.
            if (NormalSingleton<UserMgr>.Instance.skipAdCount >= ad_inter_red_cd)
                NormalSingleton<UserMgr>.Instance.skipAdCount = 0;
            // Adds one to the persisted interstitial count after each show attempt.
            NormalSingleton<DataMgr>.Instance.Set(DataKey.AD_INTER_COUNT, NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.AD_INTER_COUNT) + 1);//次数统计
        }
    }
    #endregion

    /// <summary>
    /// Guess-mode variant: it only has the skip-counter trigger, no timer path, and it always
    /// resets skipAdCount_guess.
    /// </summary>
    public static void ShowInterAdGuess()
    {
        if (noAd) return;
        if (NormalSingleton<UserMgr>.Instance.skipAdCount_guess >= ad_inter_red_cd_guess)
        {
            if (!TopOnInter.isReady())
            {
                TopOnInter.loadInterstitialAd();
            }
            UMMgr.UMEvent("ins_total");
            NormalSingleton<UserMgr>.Instance.isShowAD = true;
            TopOnInter.showInterstitialAd();

            NormalSingleton<UserMgr>.Instance.skipAdCount_guess = 0;
            NormalSingleton<DataMgr>.Instance.Set(DataKey.AD_INTER_COUNT, NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.AD_INTER_COUNT) + 1);//次数统计
        }
    }

    #region 原生广告
    public static void LoadNativeAd()
    {
        if (!noAd)
        {
            TopOnNative.loadNative();
        }
    }
    public static void ShowNativeAd(int type = 0)
    {
        // When not ready and ads are enabled, it starts a load and calls show immediately after
        // it.
        if (!NativeIsReady())
        {
            if (!noAd)
            {
                TopOnNative.loadNative();
                TopOnNative.showNative(type);
            }
            else return;
        }
        else
        {
            if (!noAd) TopOnNative.showNative(type);
        }
    }
    public static bool NativeIsReady()
    {
        if (noAd) return true;
        return TopOnNative.isAdReady();
    }
    public static void CleanNative()
    {
        if (!noAd)
        {
            TopOnNative.cleanView();
        }
    }
    #endregion

    #region 开屏广告
    public static void ShowKaiPing()
    {
        kaiping();
    }

    public static void kaiping()
    {
        // Android-only JNI call: it fetches Unity's current activity and invokes its Java method
        // "kaiping". Unlike the other methods, this is not gated by noAd.
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("kaiping");
    }

    #endregion



    public static void RewardAdCallBack()
    {
        // The reward count is incremented for every callback, including those made directly under
        // noAd.
        NormalSingleton<DataMgr>.Instance.Set(DataKey.AD_REWARD_COUNT, NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.AD_REWARD_COUNT) + 1);//视频广告次数统计
        switch (adName)
        {
            case AdKey.AddEnergy: //增加体力
                EventCenter.Broadcast(EventType.Ad_AddEnergy);
                break;
            case AdKey.AddFind: //探索
                EventCenter.Broadcast(EventType.Ad_AddFind);
                break;
            case AdKey.AddTip: //提示
                EventCenter.Broadcast(EventType.Ad_AddTip);
                break;
            // A Red reward also clears both interstitial skip counters, so the next interstitial
            // needs the full count again.
            case AdKey.Red:
                NormalSingleton<UserMgr>.Instance.skipAdCount = 0;
                NormalSingleton<UserMgr>.Instance.skipAdCount_guess = 0;
                EventCenter.Broadcast(EventType.Ad_Red);
                // The DailyRedAdCount setter may grant a wheel spin on multiples of five up to 30.
                NormalSingleton<ActivityMgr>.Instance.DailyRedAdCount++;
                break;
            case AdKey.Red_duanan:
                EventCenter.Broadcast(EventType.Ad_Red);
                NormalSingleton<ActivityMgr>.Instance.DailyRedAdCount++;
                break;
            case AdKey.Red_caitu:
                EventCenter.Broadcast(EventType.Ad_Red);
                NormalSingleton<ActivityMgr>.Instance.DailyRedAdCount++;
                break;
            case AdKey.Lucky:
                EventCenter.Broadcast(EventType.Ad_Lucky);//幸运抽奖
                NormalSingleton<DataMgr>.Instance.Set(DataKey.SUM_TURN_COUNT, NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.SUM_TURN_COUNT) + 1);
                break;
            case AdKey.Fly:
                EventCenter.Broadcast(EventType.Ad_Fly);
                break;
            case AdKey.AC_Signin:
                EventCenter.Broadcast(EventType.Ad_ACSignin);
                break;
            case AdKey.AC_GetLuckyCountByAd:
                // Both counters go up, but LuckyCountByAd caps at 3 while LuckyCount has no upper
                // cap.
                NormalSingleton<ActivityMgr>.Instance.LuckyCountByAd++;
                NormalSingleton<ActivityMgr>.Instance.LuckyCount++;
                break;
            case AdKey.AC_LuckyAD:
                EventCenter.Broadcast(EventType.AC_LuckyAD);//幸运转盘激励视频回调
                break;
            case AdKey.Ad_DuananContinue:
                EventCenter.Broadcast(EventType.Ad_DuananContinue);
                break;
        }

        // Preloads the next video after every reward so the following request is more likely to be
        // ready.
        LoadRewardAd();
        // Reports the reward under the value "video_" followed by adName, for example "video_" +
        // AdKey.Lucky.
        UMMgr.UMEvent("video_data", string.Format("video_{0}", adName));
    }
}

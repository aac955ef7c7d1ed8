/// <summary>
///玩家数据键类 
/// </summary>
public class DataKey
{
    /// <summary>
    /// 可序列化数据类型基类中对应的键（持久化数据时的表名）
    /// </summary>
    public const string IS_FIRST_LOGIN = "isF";//是否首次登录
    /// <summary>
    /// These values are the names under which data is saved. Renaming one makes anything already
    /// saved under the old name unreachable.
    /// </summary>
    public const string IS_VISITOR = "isV";//是否是游客登录
    public const string IS_MUSIC_OPEN = "music";//是否打开音乐
    public const string IS_AUDIO_OPEN = "audio";//是否打开音效
    public const string IS_SHOCK_OPEN = "shock";//是否打开震动
    /// <summary>
    /// 玩家数据类得的对应的键值，Dictionary<string,string>的形式存储
    /// </summary>
    public const string LAST_LOGIN_DAY_TIME = "DT_LastLogin";//上次登录的时间
    public const string GAME_LV = "GameLv";//记录游戏的关卡数
    public const string GUESS_LV = "GuessLv";
    //关卡数据
    public const string RES_ENERGY_FULL_TIME = "Energy_FullTime";//体力恢复的时间
    public const string RES_COIN = "Coin";//金币
    public const string RES_RED = "Red";//红包
    public const string RES_TIP_COUNT = "Tip";//提示
    public const string RES_FIND_COUNT = "Find";//探索
    public const string RES_FIND_INDEX = "FindIndex";//探索
    public const string RES_HERO_LIST = "HeroList";//英雄
    public const string RES_FIND_LIST = "FindRandomList";
    public const string AD_RED_COUNT = "redAdCount";//红包广告
    /// <summary>
    /// Incremented by AdMgr.RewardAdCallBack once per granted reward.
    /// </summary>
    public const string AD_REWARD_COUNT = "rewardAdCount";//视频广告
    /// <summary>
    /// Incremented by AdMgr after each interstitial show attempt.
    /// </summary>
    public const string AD_INTER_COUNT = "interAdCount";//插屏广告
    /// <summary>
    /// 抽奖相关
    /// </summary>
    public const string SUM_TURN_COUNT = "sumTurnCount";//转盘总次数

    public const string DUR_TIME = "durTime";//单关历时
    public const string DUR_TIME_GUESS = "durTimeGuess";//单关历时(看图识字)
    public const string DUR_TIME_DUANAN = "durTimeDuanan";//单关历时(看图识字)
    public const string TS_START_DUANAN = "ts_startDuanan"; //健康限制的关卡开始的时间
    public const string TS_END_DUANAN = "ts_endDuanan"; //健康限制的关卡结束的时间
    public const string TS_START_GUESS = "ts_startGuess"; //健康限制的关卡开始的时间
    public const string TS_END_GUESS = "ts_endGuess"; //健康限制的关卡结束的时间
    public const string LIST_PASSED_EVENT = "passedEvent";//通关的成语
    public const string RANK_LV = "rank";//军衔之路
    public const string HOUSE_LV = "House";


    //每日可领免费次数
    public const string COUNT_LUCKY = "todayLuckyCount";
    public const string COUNT_DUANAN = "todayDuanan";

    public const string GUIDE_PLAY = "guide_play";//开场觉醒
    /// <summary>
    /// 活动
    /// </summary>
    public const string AC_PHONE_COUNT = "phonePartCount";//手机拼图数量
    public const string AC_RED_PART_COUNT = "redPartCount";//红包拼图数量
    public const string AC_LUCKY_COUNT = "acLuckyCount";//幸运转盘数量
    public const string AC_LUCKY_COUNT_BY_AD = "acLuckyCountByAd";//广告增加的幸运转盘次数
    /// <summary>
    /// Written through ActivityMgr.DailyRedAdCount, whose setter grants a wheel spin at counts 5,
    /// 10, …, 30.
    /// </summary>
    public const string DAILY_RED_COUNT = "todayRedCount";//每日红包广告次数
    public const string AC_SIGNIN_COUNT = "acSigninCount";//签到次数，连续的
    public const string AC_SIGNIN_STATE = "acSigninState";//签到开关；0-可以签到；1-已经签到。
    /// <summary>
    /// Holds the JSON int array of the phone-piece draw sequence. ActivityMgr rebuilds and
    /// overwrites it whenever the stored string is null or empty.
    /// </summary>
    public const string LUCKY_REWARD_PHONE = "luckyRewardPhone";
    /// <summary>
    /// Holds the JSON array of the red-piece draw sequence, regenerated under the same empty-value
    /// rule.
    /// </summary>
    public const string LUCKY_REWARD_RED = "luckyRewardRED";
    /// <summary>
    /// Cursor into the array stored under LUCKY_REWARD_PHONE. Reaching the array length switches
    /// phone spins to type 2.
    /// </summary>
    public const string SUM_LUCKY_PHONE_TIMES = "sum_lucky_getphone_times";
    /// <summary>
    /// Cursor into the array stored under LUCKY_REWARD_RED, with the same exhaustion rule.
    /// </summary>
    public const string SUM_LUCKY_RED_TIMES = "sum_lucky_getRed_times";
    /// <summary>
    /// Spins taken today. It indexes ActivityMgr.LuckyDailyRewardType, so it must stay below ten.
    /// </summary>
    public const string TODAY_LUCKY_TIMES = "todayLuckyTimesAc";
}

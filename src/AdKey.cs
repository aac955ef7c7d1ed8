/// <summary>
/// 激励视频广告名：each value is exactly the string its caller passes to AdMgr.ShowRewardAd, which
/// AdMgr.RewardAdCallBack switches on.
/// </summary>
public class AdKey
{
    public const string AddEnergy = "AddEnergy";//增加体力
    public const string AddFind = "AddFind";//探索
    public const string AddTip = "AddTip";//提示
    public const string Red = "Red";//红包
    public const string Red_duanan = "Red_duanan";//红包（断案）
    public const string Red_caitu = "Red_caitu";//红包（猜图）
    public const string Lucky = "Lucky";//幸运抽奖
    public const string Fly = "Fly";//飞行奖励
    public const string AC_Signin = "AC_Signin";//活动签到
    public const string AC_GetLuckyCountByAd = "AC_GetLuckyCountByAd";//活动看广告得抽奖次数
    public const string AC_LuckyAD = "AC_LuckyAD";//活动幸运转盘
    public const string Ad_DuananContinue = "Ad_DuananContinue";//断案复活
}

/*
 * Collects the WeChat, TD, Umeng and TopOn credentials and ad placement identifiers as
 * compile-time string constants.
 */
using UnityEngine;

public class SDKConst
{
    //微信配置
    public const string WECHAT_APPID = "YOUR_WECHAT_APPID";
    public const string WECHAT_APPSECRET = "YOUR_WECHAT_APPSECRET";


    //统计设备认证 TD
    public const string TD_ID = "YOUR_TD_ID";

    //友盟统计
    public const string UM_KEY = "YOUR_UM_KEY";

    //广告配置
    //TopOn广告
    public const string AD_APPKEY = "YOUR_TOPON_APPKEY";// TopOn应用ID
    public const string AD_APPID = "YOUR_TOPON_APPID";// TopOn应用ID


    /// <summary>
    /// Each AD_* constant names one ad placement. Being const, they are inlined where referenced,
    /// so a change needs the referencing code rebuilt.
    /// </summary>
    public const string AD_REWARD = "YOUR_REWARD_PLACEMENT_ID";//激励视频广告标识
    public const string AD_INTER = "YOUR_INTER_PLACEMENT_ID";//插屏广告标识
    public const string AD_BANNER = "YOUR_BANNER_PLACEMENT_ID";//横幅广告标识
    public const string AD_NATIVE = "YOUR_NATIVE_PLACEMENT_ID";//信息流广告
    public const string AD_NATIVE_END = "YOUR_NATIVE_END_PLACEMENT_ID";//信息流广告-结束界面
    public const string AD_OPEN = "YOUR_SPLASH_PLACEMENT_ID";//开屏广告
}

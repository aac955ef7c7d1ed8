using UnityEngine;

public class UMMgr
{
    public enum GameMode { 猜成语 }
    // 初始化友盟统计
    public static void Init()
    {
    }

    /// <summary>
    /// 友盟事件
    /// </summary>
    /// <param name="name"></param>
    public static void UMEvent(string name)
    {
    }
    /// <summary>
    /// 友盟事件
    /// </summary>
    /// <param name="name"></param>
    public static void UMEvent(string name, string type)
    {
    }
    /// <summary>
    /// 打点统计
    /// </summary>
    /// <param name="name"></param>
    /// <param name="count"></param>
    public static void UMEvent(string name, int count)
    {
        // Forwards count as decimal text to the string overload.
        UMEvent(name, count.ToString());
    }

    /// <summary>
    /// 关卡统计 统计到Google Play后台
    /// </summary>
    /// <param name="name"></param>
    public static void UMEvent1(string name)
    {
        Debug.Log(name);
        // This uses Android JNI. The current activity must define BrabevoEvent taking one string.
        AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("BrabevoEvent", name);
    }

    /// <summary>
    /// 统计到Google Play后台 新手引导打点
    /// </summary>
    /// <param name="name"></param>
    public static void UMEvent_Guide(int count,string name)
    {
        // For example, count 3 and name "start" give "3_start_guide".
        string type = $"{count}_{name}_guide";
        AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("BrabevoEventGuide", type);
    }

    /// <summary>
    /// 统计到Google Play后台 广告相关打点
    /// </summary>
    /// <param name="adtype">0-激励 1-插屏</param>
    /// <param name="type"></param>
    public static void UMEvent_Ads(int adtype,int type)
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
        // Only adtype 0 and 1 send anything. Rewarded events send AdMgr.adName, and interstitial
        // events send the fixed label "Interstitial".
        switch (adtype)
        {
            case 0:
                jo.Call("BrabevoEventADS", adtype, type,AdMgr.adName);
                break;
            case 1:
                jo.Call("BrabevoEventADS", adtype, type, "Interstitial");
                break;
        }     
    }

    /// <summary>
    /// 统计到Google Play后台 关卡埋点
    /// </summary>
    /// <param name="lv"></param>
    /// <param name="type"></param>
    public static void UMEvent_Lv(int lv,int type)
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
        // The activity must define BrabevoEventLV taking two ints.
        jo.Call("BrabevoEventLV", lv, type);
    }

    /// <summary>
    /// 统计到Google Play后台 加载完成埋点
    /// </summary>
    public static void UMEvent_Loading()
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
        // This call takes no arguments.
        jo.Call("BrabevoEventLoad");
    }

    /// <summary>
    /// 统计到Google Play后台 进入场景打点
    /// </summary>
    public static void UMEvent_Enter()
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("BrabevoEventEnter");
    }
}

/*
 * Builds a share message containing the device name and calls the Java method wxShare on the
 * current Unity activity with a link, a title and that message; it works on Android only.
 */
using UnityEngine;

//Unity调用安卓工具类
public class UnityToAndroid 
{
    //微信好友分享
    public static void OnWxGroupShareClick()
    {
        string content = string.Format("挂机养龙就能轻松赚钱，您的好友{0}也在玩，一起来吧", SystemInfo.deviceName);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //这个是调用activity的实体类
        AndroidJavaObject javaObj = jc.GetStatic<AndroidJavaObject>("currentActivity");

        Debug.Log("Unity_2_Android_点击分享");
        javaObj.Call("wxShare", "https://www.share-portal.example/detail/page.html", "分享", content);
    }


}

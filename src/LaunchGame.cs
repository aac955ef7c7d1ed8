/*
 * Start runs the startup sequence once: analytics, view bindings from custom attributes, then the
 * config, user and game managers in that order, ad preloads, music and hero data. It finally opens
 * the first screen. View bindings are registered before any UIMgr.Show call, and UserMgr is
 * initialised before its GameLv is read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LaunchGame : MonoBehaviour
{
    void Awake()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        UMMgr.Init();//友盟初始化
        Debug.unityLogger.logEnabled = true; //最后发布游戏时，设置false禁止打印。
        Input.multiTouchEnabled = false;//禁用多点触摸
        //初始化
        new InitCustomAttributes().Init();
        NormalSingleton<ConfigDataMgr>.Instance.Init();
        NormalSingleton<UserMgr>.Instance.Init();
        MonoSingleton<GameMgr>.Instance.Init();
        //预加载广告，减少播放时的读取时间
        AdMgr.LoadRewardAd();
        AdMgr.LoadInterAd();
        AdMgr.LoadNativeAd();
        // The background music loops as AudioMgr's music (type 0), which the music toggle pauses and plays.
        MonoSingleton<AudioMgr>.Instance.PlayAudio("BGM", 0, true);
        //加载数据
        NormalSingleton<UserMgr>.Instance.InitHeroFindList();
        //友盟统计
        UMMgr.UMEvent_Loading();
        UMMgr.UMEvent_Enter();

        // A new player (GameLv 0) goes straight into the level view. Analytics log level GameLv+1,
        // that is level 1, and the banner is reshown if one was shown before, otherwise loaded.
        if (NormalSingleton<UserMgr>.Instance.GameLv == 0)
        {
            NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_LEVEL);
            UMMgr.UMEvent("level_data", string.Format("{0}_enter", NormalSingleton<UserMgr>.Instance.GameLv + 1));
            UMMgr.UMEvent_Lv(NormalSingleton<UserMgr>.Instance.GameLv + 1, (int)Level_state.enter);
            // ViewLevel is looked up under ViewParent, so this has to run after the Show call
            // above.
            NormalSingleton<UIMgr>.Instance.ViewParent.GetComponentInChildren<ViewLevel>().RefreshData();
            if (NormalSingleton<UserMgr>.Instance.is_showedBanner) AdMgr.ReshowBannerAd();
            else AdMgr.LoadBannerAd();
        }
        else
        {
            NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_HOME);
        }
    }
}

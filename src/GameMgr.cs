using System;
using System.Collections;
using UnityEngine;

public class GameMgr : MonoSingleton<GameMgr>
{
    private struct CfgResult
    {
        public CfgData data;
    }

    private float durdt;
    private int loginTime;

    /// <summary>
    /// 整体框架
    /// </summary>
    public void Init()
    {
        loginTime = Tool.GetCurTime();

        //启动协程-请求配置
        StartCoroutine("RequestCfg");
    }

    //特殊回调
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)//进入后台
        {
            NormalSingleton<DataMgr>.Instance.Set<int>(DataKey.DUR_TIME, NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.DUR_TIME) + Tool.GetCurTime() - loginTime);
            StartCoroutine(nameof(RequestPing));

            PlayerPrefs.SetInt("time_kaiping", Tool.GetCurTime());
            Debug.Log("进入后台");
        }
        else          //返回前台
        {
            Init();
            //开屏广告
            if (Tool.GetCurTime() - PlayerPrefs.GetInt("time_kaiping") >= 10
                  && !NormalSingleton<UserMgr>.Instance.isShowAD)
            {
                AdMgr.ShowKaiPing();
            }

            NormalSingleton<UserMgr>.Instance.isShowAD = false;
            Debug.Log("进入前台");
        }
    }

    /// <summary>
    /// 请求配置
    /// </summary>
    IEnumerator RequestCfg()
    {
        int game_id = GameConst.COMPANY_LOCAL_ID;
        string device = SystemInfo.deviceUniqueIdentifier;
        int os_type = 0;

#if UNITY_ANDROID
        os_type = 0;
#elif UNITY_IOS
		os_type = 1;
#endif

        string ua = Tool.getBase64ByString(SystemInfo.deviceModel);
        string version = GameConst.VERSION;
        int gold = NormalSingleton<UserMgr>.Instance.Coin;
        int level = NormalSingleton<UserMgr>.Instance.GameLv;
        int adv = NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.AD_REWARD_COUNT);
        int ins = NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.AD_INTER_COUNT);

        Uri webUrl = new Uri(
            String.Format(
                "http://game.example/api/cfg.php?id={0}&device={1}&ua={2}&os={3}&version={4}&level={5}&adv={6}&ins={7}",
                game_id, device, ua, os_type, version, level, adv, ins));

        UnityEngine.Networking.UnityWebRequest webRequest = UnityEngine.Networking.UnityWebRequest.Get(webUrl);
        Debug.Log(webUrl);
        webRequest.timeout = 5;
        yield return webRequest.SendWebRequest();

        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log("请求失败-cfg");
            Debug.LogError(webRequest.error);
        }
        else
        {
            Debug.Log("请求成功-cfg");
            Debug.Log(webRequest.downloadHandler.text);
            var info =
                Newtonsoft.Json.JsonConvert.DeserializeObject<CfgRequest>(webRequest.downloadHandler.text);
            CfgResult result;
            result.data = info.data;

            //监测开放等级
            AdMgr.ad_inter_lv = GetExtValue("ins_level", ref result);
            //猜图监测开放等级
            AdMgr.ad_inter_lv_guess = GetExtValue("caitu_ins_level", ref result);
            //监测CD
            AdMgr.ad_inter_red_cd = GetExtValue("ins_cnt", ref result);
            //猜图监测CD
            AdMgr.ad_inter_red_cd_guess = GetExtValue("caitu_ins_cnt", ref result);
            //监测开关
            AdMgr.ins_time_kg = GetExtValue("ins_time_kg", ref result);
            //监测CD
            AdMgr.ins_time_interval = GetExtValue("ins_time_interval", ref result);

            //完成每日流程启动
            NormalSingleton<DailyMgr>.Instance.DT_CurLogin = result.data.server_dt;
            NormalSingleton<DailyMgr>.Instance.Init();
        }
        webRequest.Dispose();
    }

    /// <summary>
    /// 请求心跳
    /// </summary>
    IEnumerator RequestPing()
    {
        int game_id = GameConst.COMPANY_LOCAL_ID;
        string device = SystemInfo.deviceUniqueIdentifier;
        int os_type = 0;

#if UNITY_ANDROID
        os_type = 0;
#elif UNITY_IOS
		os_type = 1;
#endif
        string ua = Tool.getBase64ByString(SystemInfo.deviceModel);
        string version = GameConst.VERSION;
        int gold = NormalSingleton<UserMgr>.Instance.Coin;
        int level = NormalSingleton<UserMgr>.Instance.GameLv;
        int adv = NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.AD_REWARD_COUNT);
        int ins = NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.AD_INTER_COUNT);

        int turn = NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.SUM_TURN_COUNT);
        int mm = NormalSingleton<UserMgr>.Instance.Red;
        int Count_sumLogin = NormalSingleton<DataMgr>.Instance.Get<int>("Count_sumLogin");
        int durtime = NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.DUR_TIME);
        string channel = "tt";
        string openid = "";
        int diamond = 0;

        int durtime_duanan = NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.DUR_TIME_DUANAN);
        int durtime_caitu = NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.DUR_TIME_GUESS);
        Uri webUrl = new Uri(
            String.Format(
            "http://game.example/api/ping.php?id={0}&device={1}&ua={2}&os={3}&version={4}&gold={5}&level={6}&adv={7}&ins={8}&turn={9}&mm={10}&durdt={11}&durtime={12}&channel={13}&openid={14}&diamond={15}&durtime_duanan={16}&durtime_caitu={17}"
            , game_id, device, ua, os_type, version, gold, level, adv, ins, turn, mm, Count_sumLogin, durtime, channel, openid, diamond, durtime_duanan, durtime_caitu));

        UnityEngine.Networking.UnityWebRequest webRequest = UnityEngine.Networking.UnityWebRequest.Get(webUrl);
        Debug.Log(webUrl);
        webRequest.timeout = 5;
        yield return webRequest.SendWebRequest();

        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log("请求失败-ping");
            Debug.LogError(webRequest.error);
        }
        else
        {
            Debug.Log("请求成功-ping");
            Debug.Log(webRequest.downloadHandler.text);
        }
        webRequest.Dispose();
    }

    //启动插屏监测时长冷却协程
    public void StartInterTime()
    {
        StopCoroutine(nameof(InterAdTimeCD));
        StartCoroutine(nameof(InterAdTimeCD));
    }

    //插屏监测时长冷却协程
    IEnumerator InterAdTimeCD()
    {
        yield return new WaitForSeconds(AdMgr.ins_time_interval);
        AdMgr.isCanShowInter_Time = true;
    }

    /// <summary>
    /// 读取字典
    /// </summary>
    private static int GetExtValue(string name, ref GameMgr.CfgResult result)
    {
        int value = 0;
        result.data.ext.TryGetValue(name, out value);
        return value;
    }
}

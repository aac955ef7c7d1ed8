/*
 * Result screen after a picture-guess level. Enable loads the guess data at index GuessLv - 1 and
 * starts a web request that fills the idiom text from a JSON reply. It also sets the title and
 * starts a coin animation that grants a fixed 50 coins. While the view is active, Update adds the
 * guess interval constant to a persisted total each time that many seconds pass. Back returns home
 * and Next opens the next guess level; both clear native ads and request an interstitial first.
 */
using __AD__;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 猜图 界面
/// </summary>
[BindPrefabV(Paths.VIEW_END_GUESS)]
public class ViewEndGuess : ViewBase
{
    #region 参数设置
    /// <summary>
    /// 猜图等级
    /// </summary>
    DataGuessImg dataGuess;
    /// <summary>
    /// 成语信息
    /// </summary>
    DataIdiomInfo data;
    #endregion

    #region 初始化
    Text text_lv;
    Text text_info;

    public override void InitUI()
    {
        text_lv = Util.Get("node/text_lv").Text;
        text_info = Util.Get("node/node_guess/Viewport/Content/text_info").Text;
    }
    #endregion

    #region 按钮点击事件
    public override void InitBtn()
    {
        Util.Get("node/btn_back").AddListener(ClickBack);
        Util.Get("node/btn_next").AddListener(ClickNext);
    }
    #endregion

    #region 逻辑刷新

    float timer_guess;
    int AnimCount;
    private void Update()
    {
        //猜图玩法统计 5秒刷新一次
        timer_guess += Time.deltaTime;
        // The timer resets to zero rather than subtracting the interval, so each tick credits
        // exactly CD_GUESS_DURTIME.
        if (timer_guess >= GameConst.CD_GUESS_DURTIME)
        {
            timer_guess = 0;
            RefreshGuessSumTime();
        }
    }

    public void RefreshGuessSumTime()
    {
        Debug.Log("更新猜图时间统计");
        // Read-modify-write of the stored total; the amount added is the configured interval, not
        // the measured time.
        NormalSingleton<DataMgr>.Instance.Set<int>(DataKey.DUR_TIME_GUESS, NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.DUR_TIME_GUESS) + GameConst.CD_GUESS_DURTIME);
    }

    public override void Enable()
    {
        // The lookup uses GuessLv - 1, one below the level number shown in the title.
        dataGuess = NormalSingleton<ConfigDataMgr>.Instance.GetGuessData(NormalSingleton<UserMgr>.Instance.GuessLv - 1);
        StartCoroutine("RequestIdiomInfo");
        text_lv.text = string.Format("第{0}关", NormalSingleton<UserMgr>.Instance.GuessLv);

        ShowCoinAnim();
    }

    public void ClickBack()
    {
        AdMgr.CleanNative();
        AdMgr.ShowInterAd();
        UMMgr.UMEvent("caitu_data", "exit");
        NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_HOME);
    }

    public void ClickNext()
    {
        AdMgr.CleanNative();
        AdMgr.ShowInterAdGuess();
        NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_LEVEL_GUESS, 0, true, () =>
        {
            UMMgr.UMEvent("caitu_data", NormalSingleton<UserMgr>.Instance.GuessLv + "_enter");
            NormalSingleton<UIMgr>.Instance.ViewParent.GetComponentInChildren<ViewLevelGuess>().RefreshData();
            if (NormalSingleton<UserMgr>.Instance.is_showedBanner)
            {
                AdMgr.ReshowBannerAd();
            }
            else
            {
                AdMgr.LoadBannerAd();
            }
        });
    }

    IEnumerator RequestIdiomInfo()
    {
        var uri = new System.Uri("https://words.example/word/" + dataGuess.answer + ".json");
        UnityWebRequest webRequest = UnityWebRequest.Get(uri);
        Debug.Log(uri);
        // Five-second timeout. On an HTTP or network failure only logs are written, and the info
        // text keeps its previous content.
        webRequest.timeout = 5;
        yield return webRequest.SendWebRequest();

        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log("请求失败-idiomInfo");
            Debug.LogError(webRequest.error);
        }
        else
        {
            // The reply's word, explanation and source fields are joined on separate lines.
            data = Newtonsoft.Json.JsonConvert.DeserializeObject<DataIdiomInfo>(webRequest.downloadHandler.text);
            Util.Get("node/node_guess/Viewport/Content/text_info").Text.text = data.word + "\n" + data.expl + "\n" + data.source;
        }
        // The request is disposed on both paths once it completes.
        webRequest.Dispose();
    }
    #endregion

    #region 奖励动画
    void ShowCoinAnim()
    {
        Util.Get("NodeCoinAnimEnd").SetActive(true);
        StartCoroutine("CoinAnim");
    }

    IEnumerator CoinAnim()
    {
        AdMgr.ShowNativeAd(AdScene.通关结算界面弹出);
        for (int i = 0; i < 4; i++)
        {
            var go = NormalSingleton<PoolMgr>.Instance.OutPool(Paths.NODE_COIN_ANIM_END, Util.Get("NodeCoinAnimEnd/img_coin").Trans);
            go.transform.localPosition = Vector3.zero;
            go.GetComponent<NodeCoinAnimEnd>().MoveTo(Util.Get("NodeRes/node_coin/img_iconCoin").Trans);

            yield return new WaitForSeconds(0.2f);
            MonoSingleton<AudioMgr>.Instance.PlayAudio("GoldBoom");
        }
        // Unlike the idiom levels, the payout is constant and no task panel follows.
        int count = 50;
        NormalSingleton<UserMgr>.Instance.ChangeCoin(count);

        Util.Get("NodeCoinAnimEnd").SetActive(false);
        yield return new WaitForSeconds(0.1f);
    }
    #endregion
}

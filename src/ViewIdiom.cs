/*
 * Shows an idiom's pinyin, characters, explanation and source, fetched as JSON from a web
 * endpoint. Init stores the word and starts the request; when the view is opened at the end of a
 * guess-image level, it also flies three coins, credits 20 coins and advances the game level.
 * Closing after such a level reopens the home view. Enable clears data, so a failed request shows
 * the network tip instead of the previous idiom's text.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

[BindPrefabV(Paths.VIEW_IDIOM)]
public class ViewIdiom : ViewBase
{
    #region 属性
    string idiom = "";
    DataIdiomInfo data;

    private Transform node_char;
    #endregion

    public override void InitUI()
    {
        Util.Get("text_main").Text.text = "释义";
        node_char = Util.Get("node_char").Trans;
    }

    public override void InitBtn()
    {
        Util.Get("btn_close").AddListener(ClickClose);
    }

    private void ClickClose()
    {
        ClearShow();
        Close();
        // The home view is reopened only when this view closes a guess-image level.
        if(isGuessImgEnd)
        {
            UIMgr.Instance.Show(Paths.VIEW_HOME, 0, true);
        }
    }

    public override void Enable()
    {
        data = null;
    }

    bool isGuessImgEnd;
    public void Init(string idiom,bool isGuessImgLevelEnd=false)
    {
        this.idiom = idiom;
        isGuessImgEnd = isGuessImgLevelEnd;
        StartCoroutine("RequestIdiomInfo");

        Util.Get("NodeCoinAnimEnd").SetActive(isGuessImgLevelEnd);
        Util.Get("NodeRes").SetActive(isGuessImgLevelEnd);
        if(isGuessImgLevelEnd)
        {
            ShowCoinAnim();
            // The level is advanced right away, before any coin lands.
            UserMgr.Instance.GameLvup();
        }
    }

    #region init

    #region 网络请求

    private void RefreshShow()
    {
        if (data != null)
        {
            // Tile i gets pinyin syllable i and character i of the word.
            for (int i = 0; i < 4; i++)
            {
                Util.Get($"node_char/img{i}/text_pinyin").Text.text = data.GetPinYin(i);
                Util.Get($"node_char/img{i}/text_wenzi").Text.text = data.word[i].ToString(); ;
            }
            // The explanation and its source are shown on separate lines.
            Util.Get("text_desc").Text.text = data.expl + "\n" + data.source;
        }
        else
        {
            UIMgr.Instance.ShowTip("网络异常");
        }
    }

    private void ClearShow()
    {
        for (int i = 0; i < 4; i++)
        {
            Util.Get($"node_char/img{i}/text_pinyin").Text.text = "";
            Util.Get($"node_char/img{i}/text_wenzi").Text.text = "";
        }
        Util.Get("text_desc").Text.text = "";
    }

    private IEnumerator RequestIdiomInfo()
    {
        Uri uri = new Uri("https://idiom-data.example/word/" + idiom + ".json");
        var webRequest = UnityWebRequest.Get(uri);
        Debug.Log(uri);
        // A request that takes longer than 5 seconds counts as a network error.
        webRequest.timeout = 5;
        yield return webRequest.SendWebRequest();

        // On failure data stays null from Enable, so RefreshShow shows the network tip.
        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log("请求失败-idiomInfo");
            Debug.LogError(webRequest.error);
        }
        else
        {
            Debug.Log("请求成功-idiomInfo");
            Debug.Log(webRequest.downloadHandler.text);
            data = JsonConvert.DeserializeObject<DataIdiomInfo>(webRequest.downloadHandler.text);
        }
        // The response text is already parsed by this point, so the request is disposed before the
        // view refreshes.
        webRequest.Dispose();
        RefreshShow();
    }
    #endregion
    #endregion

    #region 主界面小游戏部分

    /// <summary>
    /// Number of coins launched in the current animation; ShowCoinAnim resets it to 0.
    /// </summary>
    int AnimCount;
    private void ShowCoinAnim()
    {
        AnimCount = 0;
        StopCoroutine("CoinAnim");
        StartCoroutine("CoinAnim");
    }

    /// <summary>
    /// Launches one coin every 0.2 seconds, three in all, at 0, 0.2 and 0.4 s. The first coin
    /// credits 20 coins when it arrives, and the third hides the animation node when it arrives.
    /// </summary>
    private IEnumerator CoinAnim()
    {
        var go = PoolMgr.Instance.OutPool(Paths.NODE_COIN_ANIM_END, Util.Get("NodeCoinAnimEnd/img_coin").Trans);
        AnimCount++;
        if (AnimCount == 3)
        {
            go.GetComponent<NodeCoinAnimEnd>().MoveTo(Util.Get("NodeRes/node_coin/img_iconCoin").Trans, () =>
            {
                Util.Get("NodeCoinAnimEnd").SetActive(false);
            });
        }
        else if (AnimCount == 1)
        {
            go.GetComponent<NodeCoinAnimEnd>().MoveTo(Util.Get("NodeRes/node_coin/img_iconCoin").Trans, () =>
            {
                UserMgr.Instance.ChangeCoin(20);
            });
        }
        else
        {
            go.GetComponent<NodeCoinAnimEnd>().MoveTo(Util.Get("NodeRes/node_coin/img_iconCoin").Trans);
        }
        yield return new WaitForSeconds(0.2f);
        // The next coin comes from a new coroutine started by name, which stops after the third.
        if (AnimCount < 3)
        {
            StartCoroutine("CoinAnim");
        }
    }
    #endregion
}

/// <summary>
/// Target of the idiom JSON; its public properties word, expl, pron and source receive the matching
/// fields.
/// </summary>
public class DataIdiomInfo
{
    public string word { get; set; }
    public string expl { get; set; }

    /// <summary>
    /// array_pinyin is filled only when pron is set; "yi xin yi yi" splits into four syllables on
    /// single spaces.
    /// </summary>
    private string _pron="";
    private string[] array_pinyin;
    public string pron
    {
        get { return _pron; }
        set
        {
            _pron = value;
            array_pinyin = _pron.Split(' ');
        }
    }
    public string source { get; set; }

    public string GetPinYin(int index)
    {
        return array_pinyin[index] + "";
    }
}

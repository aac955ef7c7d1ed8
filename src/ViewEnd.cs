/*
 * Clear screen for idiom levels. Enable does the one-time work of a clear only while isSameView is
 * false: it rebuilds the idiom list, raises the level, handles guide flags for the nearest task,
 * starts the coin animation and logs the pass. It then sets isSameView, so enabling the same
 * screen again only refreshes the bar and title. The coin coroutine grants coins at its end and
 * then shows any task reward set at this level. Both exit buttons reset isSameView so that the
 * next clear runs the full path again.
 */
using __AD__;
using DragonBones;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// LevelEnd 界面
/// </summary>
[BindPrefabV(Paths.VIEW_END)]
public class ViewEnd : ViewBase
{
    #region 初始化UI
    Text text_lv;
    Text text_tip;

    Text text_bar1;
    Text text_bar2;
    Image img_bar;
    Image img_bar1;
    Image img_bar2;

    Transform content;

    UnityArmatureComponent dragon_dianjiang;
    Image img_getfind;

    DataLevel dataLevel;
    /// <summary>
    /// Idioms of the cleared level; their count also sets the coin reward in CoinAnim.
    /// </summary>
    List<string> idioms;
    /// <summary>
    /// Level number cached after GameLvup. It keys dic_event lookups and is the reference point for
    /// RefreshBar.
    /// </summary>
    int lv;
    /// <summary>
    /// Guards the one-time clear logic in Enable. Enable sets it; it is cleared only by ClickBack
    /// and by ClickNext when energy is available.
    /// </summary>
    bool isSameView;

    int AnimCount;

    public override void InitBtn()
    {
        Util.Get("node/btn_back").AddListener(ClickBack);
        Util.Get("node/btn_next").AddListener(ClickNext);
    }

    public override void InitUI()
    {
        text_lv = Util.Get("node/text_lv").Text;
        text_tip = Util.Get("node/text_tip").Text;

        text_bar1 = Util.Get("node/img_barbg/text_bar1").Text;
        text_bar2 = Util.Get("node/img_barbg/text_bar2").Text;
        img_bar = Util.Get("node/img_barbg/img_bar").Img;
        img_bar1 = Util.Get("node/img_barbg/text_bar1/img_bar1").Img;
        img_bar2 = Util.Get("node/img_barbg/text_bar2/img_bar2").Img;

        content = Util.Get("node/Scroll View/Viewport/Content").Trans;
        dragon_dianjiang = Util.Get("node/img_barbg/text_bar1/node_effect").Trans.Find("dianjiang_end").GetComponent<UnityArmatureComponent>();
        img_getfind = Util.Get("node/img_barbg/text_bar1/node_effect/img_getfind").Img;
    }
    #endregion

    #region 逻辑刷新

    public override void Enable()
    {
        // This runs on every enable, so the find badge and the mask start hidden even when the
        // clear logic is skipped.
        HideGetFindImg();
        if (!isSameView)
        {
            AnimCount = 0;
            Util.Get("NodeEvent").SetActive(false);
            dataLevel = NormalSingleton<ConfigDataMgr>.Instance.GetLvData();

            InitIdiomList();

            MonoSingleton<AudioMgr>.Instance.PlayAudio("PassLevelFirwords");

            // lv is read after GameLvup, so it matches the value the pass log uses; CheckEvent and
            // ShowEventPanel key dic_event by it.
            NormalSingleton<UserMgr>.Instance.GameLvup();
            isSameView = true;
            lv = NormalSingleton<UserMgr>.Instance.GameLv;

            CheckEvent();
            ShowCoinAnim();
            // GameLv is already raised to the cleared level's number, so clearing 第5关 sends
            // "5_pass".
            UMMgr.UMEvent("level_data", NormalSingleton<UserMgr>.Instance.GameLv + "_pass");
        }
        RefreshBar();
        text_lv.text = string.Format("第{0}关", lv);
    }

    void InitIdiomList()
    {

        idioms = dataLevel.GetIdiomStrList();
        // Cells from the previous clear go back to the pool first. The child count is read once,
        // before the loop starts.
        for (int count = content.childCount, i = 0; i < count; i++)
        {
            NormalSingleton<PoolMgr>.Instance.JoinPool(content.GetChild(i).gameObject, content);
        }

        for (int i = 0; i < idioms.Count; i++)
        {
            NormalSingleton<PoolMgr>.Instance.OutPool(Paths.CELL_IDIOM_INFO_NAME, content).GetComponent<Cell_idiomInfo>().Init(idioms[i]);
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(content.GetComponent<RectTransform>());
    }
    #region 关任务判断
    void CheckEvent()
    {

        #region 下一关关任务
        // True when a task is configured at exactly the cleared level. The mask then covers the
        // screen until ShowEventPanel or ShowGetFindImg lifts it.
        bool isnodeEvent = NormalSingleton<ConfigDataMgr>.Instance.dic_event.ContainsKey(lv);
        DataEvent NextNearest = NormalSingleton<UserMgr>.Instance.GetNearestEvent();//最近的前置任务

        ShowMask(isnodeEvent);

        Util.Get("node/btn_back/img_back").Go.SetActive(NormalSingleton<UserMgr>.Instance.GameLv >= NextNearest.need);

        if (NormalSingleton<UserMgr>.Instance.GameLv >= NextNearest.need)
        {
            Util.Get("node/btn_back/img_back/text_back").Text.text = "可" + NormalSingleton<ConfigDataMgr>.Instance.GetEventTypeName(NextNearest.type);
            // A persisted per-type flag makes each guide event fire at most once per task type.
            // Types 0, 1 and 2 map to guide steps 3, 4 and 5; other types set the flag without
            // logging.
            if (NormalSingleton<DataMgr>.Instance.Get<int>("GuideBackHome_" + NextNearest.type) == 0)
            {
                string str = "";
                switch (NextNearest.type)
                {
                    case 0:
                        str = "jinsheng";
                        UMMgr.UMEvent_Guide(3, str);
                        break;
                    case 1:
                        str = "huanfang";
                        UMMgr.UMEvent_Guide(4, str);
                        break;
                    case 2:
                        str = "dianjiang";
                        UMMgr.UMEvent_Guide(5, str);
                        break;
                }
                NormalSingleton<DataMgr>.Instance.Set<int>("GuideBackHome_" + NextNearest.type, 1);
            }

        }
        #endregion
    }

    #endregion

    #region 获得金币动画
    void ShowCoinAnim()
    {
        Util.Get("NodeCoinAnimEnd").SetActive(true);
        StartCoroutine("CoinAnim");
    }

    /// <summary>
    /// Spawns four pooled coins 0.2 seconds apart that fly to the coin counter, with a sound after
    /// each wait. The balance changes only after the fourth coin, by four coins per idiom: a level
    /// with 3 idioms pays 12. Afterwards the effect node is hidden and ShowEventPanel runs.
    /// </summary>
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
        int count = idioms.Count * 4;
        NormalSingleton<UserMgr>.Instance.ChangeCoin(count);

        Util.Get("NodeCoinAnimEnd").SetActive(false);
        ShowEventPanel();
        yield return new WaitForSeconds(0.1f);
    }
    #endregion

    #region 事件提示
    void ShowEventPanel()
    {
        // With no task at lv nothing happens here, and the mask stays hidden as CheckEvent left
        // it.
        if (NormalSingleton<ConfigDataMgr>.Instance.dic_event.ContainsKey(lv))
        {
            // Type 2 grants one find use directly and plays the effect after 0.5 seconds. Other
            // types open the embedded NodeEvent panel and lift the mask at once.
            if (NormalSingleton<ConfigDataMgr>.Instance.dic_event[lv].type == 2)
            {
                NormalSingleton<UserMgr>.Instance.FindCount++;
                Invoke("DianjiangAnim", 0.5f);
            }
            else
            {
                Util.Get("NodeEvent").SetActive(true);
                Util.Get("NodeEvent").Trans.GetComponent<NodeEvent>().Init(NormalSingleton<ConfigDataMgr>.Instance.dic_event[lv]);
                ShowMask(false);
            }
        }
    }


    /// <summary>
    /// Plays the armature's Sprite animation once, then shows the badge 0.3 seconds later, so the
    /// mask lifts about 0.8 seconds after the coin step ends.
    /// </summary>
    void DianjiangAnim()
    {
        dragon_dianjiang.gameObject.SetActive(true);
        dragon_dianjiang.animation.Play("Sprite", 1);
        Invoke("ShowGetFindImg", 0.3f);
    }

    void ShowGetFindImg()
    {
        img_getfind.transform.localScale = Vector3.zero;
        img_getfind.gameObject.SetActive(true);
        img_getfind.transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack);
        ShowMask(false);
    }

    void HideGetFindImg()
    {
        img_getfind.transform.localScale = Vector3.zero;
        img_getfind.gameObject.SetActive(false);
        ShowMask(false);
    }
    #endregion

    void RefreshBar()
    {
        // Compares GameLv with the need of the last entry in list_event, which must be non-empty.
        // At or past that need, the tip and the whole bar are hidden.
        if (NormalSingleton<UserMgr>.Instance.GameLv >= NormalSingleton<ConfigDataMgr>.Instance.list_event[NormalSingleton<ConfigDataMgr>.Instance.list_event.Count - 1].need)
        {
            text_tip.gameObject.SetActive(false);
            Util.Get("node/img_barbg").SetActive(false);
            return;
        }

        //需要显示的关任务

        DataEvent data1 = NormalSingleton<UserMgr>.Instance.GetNextNearestEvent();//下一个关任务
        DataEvent data2 = NormalSingleton<ConfigDataMgr>.Instance.GetNextEvent(data1);//下下个关任务

        // With no next task, the bar is drawn full and every marker and the tip are hidden.
        if (data1 == null)
        {
            img_bar.fillAmount = 1;
            text_bar1.gameObject.SetActive(false);
            text_bar2.gameObject.SetActive(false);
            img_bar1.gameObject.SetActive(false);
            img_bar2.gameObject.SetActive(false);
            text_tip.gameObject.SetActive(false);
            return;
        }

        text_tip.gameObject.SetActive(true);
        // The tip is blank when lv equals the task's need; otherwise, with lv 8 and need 10, it
        // names a gap of 2 levels.
        text_tip.text = lv == data1.need ? "" : string.Format("还差{0}关可以{1}", data1.need - lv, NormalSingleton<ConfigDataMgr>.Instance.GetEventTypeName(data1.type));
        if (data2 == null)
        {
            text_bar1.gameObject.SetActive(false);
            text_bar2.gameObject.SetActive(true);
            text_bar2.text = string.Format("第{0}关", data1.need);
            img_bar2.transform.Find("img0").gameObject.SetActive(data1.type == 0);
            img_bar2.transform.Find("img1").gameObject.SetActive(data1.type == 1);
            // Types 2, 3 and 4 share the img2 marker, while types 0 and 1 each have their own.
            img_bar2.transform.Find("img2").gameObject.SetActive(data1.type == 2 || data1.type == 3 || data1.type == 4);
            // With one task ahead, the fill starts at 0.75 and adds 0.05 for each level closer
            // than five. A gap (need - lv) of 2 gives 0.75 + 0.05 × 3 = 0.9, and a gap of five or
            // more stays at 0.75.
            img_bar.fillAmount = 0.75f + 0.05f * ((5 - (data1.need - lv)) < 0 ? 0 : (5 - (data1.need - lv)));
        }
        else
        {
            text_bar1.gameObject.SetActive(true);
            text_bar2.gameObject.SetActive(true);
            text_bar1.text = string.Format("第{0}关", data1.need);
            text_bar2.text = string.Format("第{0}关", data2.need);
            img_bar1.transform.Find("img0").gameObject.SetActive(data1.type == 0);
            img_bar1.transform.Find("img1").gameObject.SetActive(data1.type == 1);
            img_bar1.transform.Find("img2").gameObject.SetActive(data1.type == 2 || data1.type == 3 || data1.type == 4);
            img_bar2.transform.Find("img0").gameObject.SetActive(data2.type == 0);
            img_bar2.transform.Find("img1").gameObject.SetActive(data2.type == 1);
            img_bar2.transform.Find("img2").gameObject.SetActive(data2.type == 2 || data2.type == 3 || data2.type == 4);
            // With two tasks ahead, the same rule starts from 0.4; for example, a gap of 1 gives
            // 0.4 + 0.05 × 4 = 0.6.
            img_bar.fillAmount = 0.4f + 0.05f * ((5 - (data1.need - lv)) < 0 ? 0 : (5 - (data1.need - lv)));
        }
    }

    void ShowMask(bool state)
    {
        Util.Get("mask").Go.SetActive(state);
    }
    #endregion

    #region 按钮点击
    void ClickBack()
    {
        // Resetting the flag lets the next clear run the full Enable path.
        isSameView = false;
        AdMgr.ShowInterAd();
        AdMgr.CleanNative();
        NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_HOME);
    }

    void ClickNext()
    {
        AdMgr.CleanNative();

        // With no energy, the add-energy view opens and isSameView stays set, so a later Enable
        // here only refreshes the bar and title.
        if (NormalSingleton<UserMgr>.Instance.Energy > 0)
        {
            isSameView = false;
            AdMgr.ShowInterAd();
            // One energy is spent before the level view is shown. The callback logs entry for
            // GameLv + 1, the level about to be played, then refreshes ViewLevel and reshows or
            // loads the banner.
            NormalSingleton<UserMgr>.Instance.ChangeEnergy(1, false);
            NormalSingleton<UIMgr>.Instance.HideGuide();

            NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_LEVEL, 0, true, () =>
            {
                UMMgr.UMEvent("level_data", NormalSingleton<UserMgr>.Instance.GameLv + 1 + "_enter");
                UMMgr.UMEvent_Lv(NormalSingleton<UserMgr>.Instance.GameLv + 1, (int)Level_state.enter);
                NormalSingleton<UIMgr>.Instance.ViewParent.GetComponentInChildren<ViewLevel>().RefreshData();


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
        else
        {
            NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_ADDENERGY);
        }
    }
    #endregion

    private void OnDestroy()
    {
        for (int count = content.childCount, i = 0; i < count; i++)
        {
            NormalSingleton<PoolMgr>.Instance.JoinPool(content.GetChild(i).gameObject, content);
        }
    }


}

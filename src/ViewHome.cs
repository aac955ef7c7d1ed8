/*
 * Drives the home screen: InitUI caches text, image and transform references, InitBtn wires every
 * button and starts two endless icon tweens, and Init fills 20 pooled hero cells, loads the rank
 * dragon and house image and schedules timers. Enable runs on each showing and re-reads user
 * state: the next-event prompt, the owned heroes, the red-dot counters and the locked game
 * buttons. A talk loop started there broadcasts one shuffled hero index every 8 seconds. Enable
 * calls InitHeroDragon, which writes into array_hero, so Init has to have created that array
 * first.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[BindPrefabV(Paths.VIEW_HOME)]
public class ViewHome : ViewBase
{
    #region 属性

    private Text text_goto;
    private Transform node_player;

    private Image img_red_lucky;
    private Image img_red_dianjiang;

    private Text text_redCount_lucky;
    private Text text_redCount_dianjiang;

    /// <summary>
    /// 能量回满计时
    /// </summary>
    private float timer_energy;
    /// <summary>
    /// 下个能量时间戳
    /// </summary>
    private int timer_energy_next;

    /// <summary>
    /// 英雄数组
    /// </summary>
    private Cell_hero_home[] array_hero;

    /// <summary>
    /// Hero indices still waiting to be announced; null until RefreshTalkQueue first runs, and
    /// ShowTalk checks for that.
    /// </summary>
    private Queue<int> queue_talkIndex;
    /// <summary>
    /// Number of cells InitHeroDragon filled; the talk queue shuffles the indices 0 to heroCount-1.
    /// </summary>
    private int heroCount;
    #endregion

    public override void InitUI()
    {
        text_goto = Util.Get("node_bottom/text_goto").Text;
        // The rank dragon prefab is parented under the rank button's own transform, and
        // ClearPlayerDragon empties this transform.
        node_player = Util.Get("node_bottom/btn_rank").Trans;

        img_red_lucky = Util.Get("node_top/btn_lucky/img_red").Img;
        img_red_dianjiang = Util.Get("node_bottom/btn_find/img_red").Img;
        text_redCount_lucky = Util.Get("node_top/btn_lucky/img_red/text_count").Text;
        text_redCount_dianjiang = Util.Get("node_bottom/btn_find/img_red/text_count").Text;
    }

    public override void InitBtn()
    {
        Util.Get("node_top/btn_lucky").AddListener(ClickLucky);
        Util.Get("node_top/btn_tongguan").AddListener(ClickTongguan);
        Util.Get("node_middle/img_house/btn_house").AddListener(ClickHouse);
        Util.Get("node_bottom/btn_rank").AddListener(ClickRank);
        Util.Get("node_bottom/node_goto/img_upRank").AddListener(ClickGotoRankup);
        Util.Get("node_bottom/node_goto/img_buyHouse").AddListener(ClickGotoHouseup);
        Util.Get("node_bottom/node_goto/img_getFriend").AddListener(ClickGotoGetFriend);
        Util.Get("node_bottom/btn_level").AddListener(ClickLevel);
        Util.Get("node_bottom/btn_music/img_musicOn").AddListener(ClickMusic);
        Util.Get("node_bottom/btn_music/img_musicOff").AddListener(ClickMusic);
        Util.Get("node_bottom/btn_find").AddListener(ClickFind);
        Util.Get("node_bottom/btn_duanan").AddListener(ClickDuanan);
        Util.Get("node_bottom/btn_guess").AddListener(ClickGuess);

        Util.Get("btn_develop").AddListener(ClickDevelop);
        // Typed text sets the game level directly; text that does not parse as an int is ignored.
        Util.Get("SelectLv").Input.onValueChanged.AddListener((string value) =>
        {
            if (int.TryParse(value, out var lv))
            {
                UserMgr.Instance.SetGameLv(lv);
            }
        });

        // SetLoops(-1) repeats forever, and Yoyo scales out and back with 0.5 seconds per leg.
        Util.Get("node_bottom/btn_duanan/img_duanan/img").Trans.DOScale(new Vector3(1.1f, 1.1f), 0.5f).SetLoops(-1, LoopType.Yoyo);

        // One cycle lasts 1.1 seconds: four 0.15 second rotation legs take 0 to 0.6 s and, being
        // an even count, end at the start angle; the scale pulse inserted at 0.6 s runs two 0.2
        // second legs to 1.0 s; then a 0.1 second pause; the whole sequence loops forever.
        var seq = DOTween.Sequence();
        seq.Append(Util.Get("node_bottom/btn_guess/img_guess/img").Trans.DORotate(new Vector3(0, 0, -20), 0.15f).SetLoops(4, LoopType.Yoyo));
        seq.Insert(0.6f, Util.Get("node_bottom/btn_guess/img_guess/img").Trans.DOScale(new Vector3(1.15f, 1.15f), 0.2f).SetLoops(2, LoopType.Yoyo));
        seq.AppendInterval(0.1f);
        seq.SetLoops(-1);
    }

    public override void Init()
    {
        RefreshPlayerDragon();
        RefreshHouse();
        InitHeroCell();
        // The first fly appears after 2 seconds and then every 300 seconds.
        InvokeRepeating("ShowFly", 2f, 5 * 60f);

        // Rebuilds the talk queue 5 seconds in, restarting the ShowTalk loop with a fresh shuffle.
        Invoke("RefreshTalkQueue", 5f);

        Invoke("GetInterLater", 3f);
    }

    private void GetInterLater()
    {
        GameMgr.Instance.StartInterTime();
    }

    /// <summary>
    /// 显示飞天
    /// </summary>
    private void ShowFly()
    {
        Util.Get("node_fly").Trans.GetComponent<NodeFly>().ShowFly();
    }

    public override void Enable()
    {
        RefreshGoto();
        InitHeroDragon();
        // Stopping by name before starting keeps a single talk chain running, however often the
        // view is enabled.
        StopCoroutine("ShowTalk");
        StartCoroutine("ShowTalk");
        ChangeFind();
        ChangeLucky();
        RefreshBtnShow();
    }

    #region init

    private void RefreshGoto()
    {
        DataEvent nearestEvent = UserMgr.Instance.GetNearestEvent();
        // With need 15 and GameLv 12 the text reports 3 levels to go; once GameLv reaches need,
        // the goto buttons replace this text, so the count shown is always positive.
        text_goto.text = $"还有{nearestEvent.need - UserMgr.Instance.GameLv}关可以{ConfigDataMgr.Instance.GetEventTypeName(nearestEvent.type)}";
        Util.Get("node_bottom/node_goto").Go.SetActive(UserMgr.Instance.GameLv >= nearestEvent.need);
        text_goto.gameObject.SetActive(!Util.Get("node_bottom/node_goto").Go.activeSelf);

        // Type 0 shows the rank-up button and type 1 the house button; any other type shows
        // neither.
        Util.Get("node_bottom/node_goto/img_upRank").Go.SetActive(nearestEvent.type == 0);
        Util.Get("node_bottom/node_goto/img_buyHouse").Go.SetActive(nearestEvent.type == 1);
    }

    int lastTalkIndex = -1;
    /// <summary>
    /// 刷新台词队列
    /// </summary>
    private void RefreshTalkQueue()
    {
        // With heroCount 3 the list 0,1,2 is reordered by Tool.SortRandom and enqueued; with
        // heroCount 0 the queue is empty, and ShowTalk keeps waiting 6 seconds and rebuilding.
        var list = new List<int>();
        queue_talkIndex = new Queue<int>();
        for (int i = 0; i < heroCount; i++)
        {
            list.Add(i);
        }
        Tool.SortRandom(list);
        for (int i = 0; i < list.Count; i++)
        {
            queue_talkIndex.Enqueue(list[i]);
        }

        StopCoroutine("ShowTalk");
        StartCoroutine("ShowTalk");
    }

    private IEnumerator ShowTalk()
    {
        // A null queue is built and the coroutine exits, because RefreshTalkQueue starts a new
        // ShowTalk itself.
        if (queue_talkIndex == null)
        {
            RefreshTalkQueue();
            yield break;
        }

        // An empty queue pauses 6 seconds, then refills; with 3 heroes the broadcasts fall at 0, 8
        // and 16 s, the queue runs empty at 24 s and refills at 30 s.
        if (queue_talkIndex.Count <= 0)
        {
            yield return new WaitForSeconds(6f);
            RefreshTalkQueue();
            yield break;
        }
        var index = queue_talkIndex.Dequeue();
        EventCenter.Broadcast(EventType.ShowTalk, index);
        yield return new WaitForSeconds(8f);
        // Each round starts a fresh coroutine by name instead of looping, so
        // StopCoroutine("ShowTalk") can end the chain.
        StartCoroutine("ShowTalk");
    }

    private void InitHeroCell()
    {
        array_hero = new Cell_hero_home[20];
        for (int i = 0; i < 20; i++)
        {
            // Each cell is pulled from the pool under the placeholder node named by its slot
            // number.
            GameObject go = PoolMgr.Instance.OutPool(Paths.CELL_HERO_HOME_NAME, Util.Get($"node_middle/node_hero/{i}").Trans);
            array_hero[i] = go.GetComponent<Cell_hero_home>();
        }
        InitHeroDragon();
    }

    private void InitHeroDragon()
    {
        // Entries of OwnedHeroList equal to 8 are packed from slot 0, and the list index becomes
        // the hero id: for [8,3,8], slot 0 gets hero 0, slot 1 gets hero 2, and heroCount becomes
        // 2.
        var showIndex = 0;
        heroCount = 0;
        for (int i = 0; i < UserMgr.Instance.OwnedHeroList.Length; i++)
        {
            if (UserMgr.Instance.OwnedHeroList[i] == 8)
            {
                array_hero[showIndex].InitDragon(i);
                showIndex++;
                heroCount++;
            }
        }
    }

    /// <summary>
    /// 刷新玩家的段位
    /// </summary>
    private void RefreshPlayerDragon()
    {
        // The previous dragon is removed before the prefab for the current rank index is loaded
        // 120 units below the button.
        ClearPlayerDragon();
        var rank = UserMgr.Instance.GetRank();
        LoadMgr.Instance.LoadPrefab(Paths.PLAYER_DRAGON_FOLDER + rank.index, node_player, new Vector3(0, -120));
        Util.Get("node_bottom/img_rank/text_rank").Text.text = rank.name;
    }

    private void ClearPlayerDragon()
    {
        var count = node_player.childCount;
        for (int i = 0; i < count; i++)
        {
            GameObject.Destroy(node_player.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// 刷新府邸
    /// </summary>
    private void RefreshHouse()
    {
        var house = UserMgr.Instance.GetHouse();
        // The house sprite path is the house folder plus the current house index.
        Sprite sp = LoadMgr.Instance.LoadImage(Paths.UI_EVENT_HOUSE + house.index);
        Util.Get("node_middle/img_house").SetSprite(sp, true);
    }

    private void ShowEffect()
    {
        // The build effect shows for 2 seconds; HideEffect then loads the new house image, so the
        // upgraded house appears only as the effect ends.
        AudioMgr.Instance.PlayAudio("Build");
        Util.Get("node_middle/node_effect").SetActive(true);
        Invoke("HideEffect", 2f);
    }

    private void HideEffect()
    {
        Util.Get("node_middle/node_effect").SetActive(false);
        RefreshHouse();
    }

    private void ChangeFind()
    {
        // The red dot shows only for a positive count, but its text is updated either way.
        img_red_dianjiang.gameObject.SetActive(UserMgr.Instance.FindCount > 0);
        text_redCount_dianjiang.text = UserMgr.Instance.FindCount.ToString();
    }

    private void ChangeLucky()
    {
        img_red_lucky.gameObject.SetActive(DailyMgr.Instance.Count_Lucky > 0);
        text_redCount_lucky.text = DailyMgr.Instance.Count_Lucky.ToString();
    }
    #endregion

    #region evnet

    public override void RegisterEvent()
    {
        // These handlers keep the red dots in sync while the view listens; RemoveEvent must detach
        // the same delegates.
        EventCenter.AddListener(EventType.ChangeFindCount, ChangeFind);
        EventCenter.AddListener(EventType.ChangLuckyCount, ChangeLucky);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.ChangeFindCount, ChangeFind);
        EventCenter.RemoveListener(EventType.ChangLuckyCount, ChangeLucky);
    }
    #endregion

    #region click
    private void ClickDevelop()
    {
        UIMgr.Instance.Show(Paths.VIEW_FIND);
    }

    private void ClickHero()
    {
        Debug.Log("点英雄");
        UIMgr.Instance.Show(Paths.VIEW_HERO);
    }

    private void ClickFind()
    {
        Debug.Log("点将");
        UIMgr.Instance.Show(Paths.VIEW_FIND);
    }

    /// <summary>
    /// 点击通关
    /// </summary>
    private void ClickTongguan()
    {
        Debug.Log("点击通关");
        UIMgr.Instance.Show(Paths.VIEW_TONGGUAN);
    }

    private void ClickLucky()
    {
        Debug.Log("点击转盘");
        UIMgr.Instance.Show(Paths.VIEW_LUCKY);
    }

    private void ClickHouse()
    {
        Debug.Log("ClickHouse");
        UIMgr.Instance.Show(Paths.VIEW_HOUSE);
    }

    private void ClickRank()
    {
        Debug.Log("点击段位");
        UIMgr.Instance.Show(Paths.VIEW_RANK);
    }

    private void ClickLevel()
    {
        // Spends energy only when some remains; otherwise the energy view opens.
        if (UserMgr.Instance.Energy > 0)
        {
            UserMgr.Instance.ChangeEnergy(1, false);

            UIMgr.Instance.Show(Paths.VIEW_LEVEL, 0, true, () =>
            {
                // Analytics report the level about to be played: with GameLv 12 the event is
                // 13_enter.
                UMMgr.UMEvent("level_data", $"{UserMgr.Instance.GameLv+1}_enter");
                UMMgr.UMEvent_Lv(UserMgr.Instance.GameLv + 1, (int)UMMgr.GameMode.猜成语);
                var viewLevel = UIMgr.Instance.ViewParent.GetComponentInChildren<ViewLevel>();
                viewLevel.RefreshData();

                // The banner is reshown if it has been shown before, and loaded otherwise.
                if (UserMgr.Instance.is_showedBanner)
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
            UIMgr.Instance.Show(Paths.VIEW_ADDENERGY);
        }
    }

    private void ClickDuanan()
    {
        if (UserMgr.Instance.GameLv >= GameConst.LV_DUANAN_UNLOCK)
        {
            UIMgr.Instance.Show(Paths.VIEW_LEVEL_DUANAN, 0, true);
            var viewLevel = UIMgr.Instance.ViewParent.GetComponentInChildren<ViewLevelDuanan>();
            viewLevel.Refresh();
            UMMgr.UMEvent("duanan_data", "enter");
            // Entering stores the start time and resets the end time to 0.
            DataMgr.Instance.Set(DataKey.TS_START_DUANAN, Tool.GetCurTime());
            DataMgr.Instance.Set(DataKey.TS_END_DUANAN, 0);
        }
        else
        {
            UIMgr.Instance.ShowTip($"完成答题<color=#f14736>{GameConst.LV_DUANAN_UNLOCK}</color>关后解锁");
        }

    }

    private void ClickGuess()
    {
        if (UserMgr.Instance.GameLv >= GameConst.LV_GUESS_UNLOCK)
        {
            UIMgr.Instance.Show(Paths.VIEW_LEVEL_GUESS, 0, true, () =>
            {
                    var viewLevel = UIMgr.Instance.ViewParent.GetComponentInChildren<ViewLevelGuess>();
                    viewLevel.RefreshData();
                UMMgr.UMEvent("caitu_data", "enter");
                UMMgr.UMEvent("caitu_data", $"{UserMgr.Instance.GuessLv}_enter");

                if (UserMgr.Instance.is_showedBanner)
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
            UIMgr.Instance.ShowTip($"完成答题<color=#f14736>{GameConst.LV_GUESS_UNLOCK}</color>关后解锁");
        }
    }

    /// <summary>
    /// 去提升官阶
    /// </summary>
    private void ClickGotoRankup()
    {
        Debug.Log("点击提升官阶");
        UserMgr.Instance.SetPassEvent();
        // The analytics event fires only when the stored flag is 1; it is then set to 2, so it
        // cannot fire again.
        var isFirst = DataMgr.Instance.Get<int>("isFirstEventBackk") == 1;
        DataMgr.Instance.Set("isFirstEventBackk", 2);
        if (isFirst)
        {
            UMMgr.UMEvent1("promote_home_click");
        }
        RefreshGoto();
        // After SetPassEvent moves the player to the new rank, the old dragon is cleared, the rank
        // animation view opens, and the new rank's dragon is loaded.
        ClearPlayerDragon();
        UIMgr.Instance.Show(Paths.VIEW_RANK_ANIM);
        RefreshPlayerDragon();
    }

    /// <summary>
    /// 去提升官邸等级
    /// </summary>
    private void ClickGotoHouseup()
    {
        Debug.Log("点击提升官邸");
        UserMgr.Instance.SetPassEvent();
        RefreshGoto();
        ShowEffect();
    }

    private void ClickGotoGetFriend()
    {

    }

    /// <summary>
    /// 音量开关
    /// </summary>
    private void ClickMusic()
    {
        Debug.Log("点击音效");
        // Music and sound effects are toggled together.
        AudioMgr.Instance.OnMusicStateChange();
        AudioMgr.Instance.OnAudioStateChange();
        // IS_MUSIC_OPEN is read after both toggles, so a stored 0 means on, and the icons show the
        // new state.
        var isOpen = DataMgr.Instance.Get<int>(DataKey.IS_MUSIC_OPEN) == 0;
        Util.Get("node_bottom/btn_music/img_musicOn").Go.SetActive(isOpen);
        Util.Get("node_bottom/btn_music/img_musicOff").Go.SetActive(!isOpen);
    }

    private void RefreshBtnShow()
    {
        // Each lock threshold shows exactly one of its unlocked and locked images.
        Util.Get("node_bottom/btn_duanan/img_duanan").Go.SetActive(UserMgr.Instance.GameLv >= GameConst.LV_DUANAN_UNLOCK);
        Util.Get("node_bottom/btn_duanan/img_duanan_lock").Go.SetActive(UserMgr.Instance.GameLv < GameConst.LV_DUANAN_UNLOCK);
        Util.Get("node_bottom/btn_guess/img_guess").Go.SetActive(UserMgr.Instance.GameLv >= GameConst.LV_GUESS_UNLOCK);
        Util.Get("node_bottom/btn_guess/img_guess_lock").Go.SetActive(UserMgr.Instance.GameLv < GameConst.LV_GUESS_UNLOCK);
    }
    #endregion
}

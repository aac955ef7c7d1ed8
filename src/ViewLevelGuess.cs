/*
 * Runs a picture-guessing level: four answer slots are filled from a grid of candidate characters
 * built from the level's question string. RefreshData loads the level for UserMgr.GuessLv,
 * initialises the slots and spawns the candidates. From then on the view reacts through
 * EventCenter: CheckAnswerGuess after a slot changes, SelectCell to track the active slot and
 * ChangeTipCount to refresh the tip badge. When every slot is full and correct, confirm animations
 * are queued and released one by one from Update, 20 coins are shown, and LoadEnd advances the
 * level after 2 seconds. Update also adds play time to a stored total.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[BindPrefabV(Paths.VIEW_LEVEL_GUESS)]
public class ViewLevelGuess : ViewBase
{
    /// <summary>
    /// Slot indexes waiting for their ConfirmAnim broadcast; created in RefreshData and drained by
    /// Update, which reads it every frame.
    /// </summary>
    private Queue<int> queue_confirm_index;
    private Transform node_question;
    private Transform node_answer;

    private int lv = 1;

    private List<Cell_word_guess> list_cell_guess;

    private DataGuessImg dataGuess;

    /// <summary>
    /// Active slot index; set to -1 after a win so that no slot is selected.
    /// </summary>
    private int cur_select = -1;

    private bool isShowedRed;

    private int doubleHitCount;

    /// <summary>
    /// Coins shown for this level; reset by RefreshData and raised by 20 on a win. It is not
    /// credited to the user here.
    /// </summary>
    private int tempCoinCount;
    public override void InitUI()
    {
        node_question = Util.Get("node_question").Trans;
        node_answer = Util.Get("node_answer").Trans;
    }

    public override void InitBtn()
    {
        Util.Get("btn_replay").AddListener(ClickRePlay);
        Util.Get("btn_back").AddListener(ClickBack);
        Util.Get("btn_tips").AddListener(ClickTips);
    }

    public override void Init()
    {
        InitCell();
    }

    public override void Enable()
    {

    }
    private float timer_guess;
    public void RefreshGuessSumTime()
    {
        var sumTime = DataMgr.Instance.Get<int>(DataKey.DUR_TIME_GUESS);
        DataMgr.Instance.Set<int>(DataKey.DUR_TIME_GUESS, sumTime + GameConst.CD_GUESS_DURTIME);
    }

    private void SetMask(bool state)
    {
        Util.Get("mask").SetActive(state);
    }

    /// <summary>
    /// Fetches the four slot cells from the pool into node_question/0 through node_question/3. This
    /// runs once from Init, while RefreshData only re-initialises the cells.
    /// </summary>
    private void InitCell()
    {
        list_cell_guess = new List<Cell_word_guess>();
        for (int i = 0; i < 4; i++)
        {
            var go = NormalSingleton<PoolMgr>.Instance.OutPool(Paths.CELL_WORD_GUESS_NAME, Util.Get($"node_question/{ i}").Trans);
            list_cell_guess.Add(go.GetComponent<Cell_word_guess>());
        }
    }

    /// <summary>
    /// Lays candidates out seven per row, 100 units apart and centred on x=0: x=(i%7-3)*100, and
    /// since -i/7 truncates toward zero, y is 100 for i 0-6, 0 for i 7-13 and -100 for 14-20.
    /// Example: i=9 lands at (-100, 0).
    /// </summary>
    private void InitAnswer()
    {
        for (int i = 0; i < dataGuess.question.Length; i++)
        {
            var go = NormalSingleton<PoolMgr>.Instance.OutPool(Paths.CELL_ANSWER_GUESS_NAME, node_answer);
            go.GetComponent<RectTransform>().anchoredPosition = new Vector2((i % 7-3) * 100, (-i / 7 + 1) * 100);
            go.transform.localScale = Vector3.one;
            go.GetComponent<Cell_answer_guess>().Init(i, dataGuess.question[i].ToString());
        }
    }
    public void RefreshData()
    {
        Debug.Log(UserMgr.Instance.GuessLv + "-----");
        // Slot i gets the i-th character of dataGuess.answer, so the answer needs at least four
        // characters.
        dataGuess = ConfigDataMgr.Instance.GetGuessData(UserMgr.Instance.GuessLv);
        queue_confirm_index = new Queue<int>();

        for (int i = 0; i < list_cell_guess.Count; i++)
        {
            list_cell_guess[i].Init(i, dataGuess.answer[i].ToString());
        }
        cur_select = 0;
        // Selects slot 0 and broadcasts it so the slot cells can update; SelectCell receives the
        // broadcast too and sets cur_select again.
        EventCenter.Broadcast<int>(EventType.SelectCell, cur_select);
        tempCoinCount = 0;
        InitAnswer();
        SetMask(false);
        ChangeTempCoinCount();
        ChangeTipCount();
        // The level image path is UI_GUESS_LV followed by the data id; the displayed level number
        // is GuessLv plus one.
        Util.Get("node_question/img_icon").SetSprite(LoadMgr.Instance.LoadImage(Paths.UI_GUESS_LV + dataGuess.id), false);
        Util.Get("text_lv").Text.text = $"第{UserMgr.Instance.GuessLv + 1}关";
        if (UserMgr.Instance.isBannerHide)
        {
            AdMgr.ReshowBannerAd();
        }
    }
    private void ClickRePlay()
    {
        // JoinPool is broadcast before RefreshData spawns a new set of candidate cells.
        EventCenter.Broadcast(EventType.JoinPool);
        RefreshData();
    }
    private void ClickBack()
    {
        AdMgr.HideBannerAd();
        AdMgr.ShowInterAd();
        UMMgr.UMEvent("caitu_data", "exit");
        UMMgr.UMEvent("caitu_data", UserMgr.Instance.GuessLv + "_leave");
        UIMgr.Instance.Show(Paths.VIEW_HOME, 0, true, null);
    }

    /// <summary>
    /// A tip costs one TipCount and makes up to four passes. Each pass asks GetTipIndex for a slot,
    /// selects it and broadcasts ClickTip with the first candidate index whose character matches
    /// that slot's answer, so duplicate characters always resolve to the earliest one. A pass with
    /// no target (-1) does nothing. With no tips left, it flags isGuessAddTip and opens the add-tip
    /// view instead.
    /// </summary>
    private void ClickTips()
    {
        if (UserMgr.Instance.TipCount > 0)
        {
            UMMgr.UMEvent("caitu_tip_data", (UserMgr.Instance.GuessLv + 1) + "_byfree");
            UserMgr.Instance.TipCount--;
            for (int j = 0; j < 4; j++)
            {
                var tipIndex = GetTipIndex();
                if (tipIndex >= 0)
                {
                    cur_select = tipIndex;
                    EventCenter.Broadcast(EventType.SelectCell, cur_select);
                    for (int i = 0; i < dataGuess.question.Length; i++)
                    {
                        if (dataGuess.question[i] == dataGuess.answer[cur_select])
                        {
                            EventCenter.Broadcast(EventType.ClickTip, i);
                            break;
                        }
                    }
                }
            }
        }
        else
        {
            UMMgr.UMEvent("caitu_tip_data", (UserMgr.Instance.GuessLv + 1) + "_open");
            UserMgr.Instance.isGuessAddTip = true;
            UIMgr.Instance.Show(Paths.VIEW_ADDTIP, 0, false, null);
        }
    }

    /// <summary>
    /// Prefers the first empty slot. Only when all slots are full does it return the first slot not
    /// marked correct, and it returns -1 when all are full and correct.
    /// </summary>
    private int GetTipIndex()
    {
        int index = -1;
        for (int j = 0; j < list_cell_guess.Count; j++)
        {
            if (!list_cell_guess[j].IsFull())
            {
                index = j;
                break;
            }
        }

        if (index == -1)
        {
            for (int j = 0; j < list_cell_guess.Count; j++)
            {
                if (!list_cell_guess[j].IsRel())
                {
                    index = j;
                    break;
                }
            }
        }
        return index;
    }
    public override void RegisterEvent()
    {
        EventCenter.AddListener<int>(EventType.CheckAnswerGuess, CheckAnswer);
        EventCenter.AddListener<int>(EventType.SelectCell, SelectCell);
        EventCenter.AddListener(EventType.ChangeTipCount, ChangeTipCount);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener<int>(EventType.CheckAnswerGuess, CheckAnswer);
        EventCenter.RemoveListener<int>(EventType.SelectCell, SelectCell);
        EventCenter.RemoveListener(EventType.ChangeTipCount, ChangeTipCount);
    }

    private void SelectCell(int index)
    {
        cur_select = index;
    }

    private void ChangeSelectCell()
    {
        EventCenter.Broadcast(EventType.SelectCell, cur_select);
    }
    /// <summary>
    /// Called after slot index receives a character. If a next slot exists and is empty, selection
    /// moves there; isFull then necessarily ends false, so no result is judged. Otherwise selection
    /// jumps to the first empty slot anywhere, and only when none is left is the word judged. The
    /// new selection is broadcast after 0.1 s through Invoke.
    /// </summary>
    private void CheckAnswer(int index)
    {
        bool isFull = true;
        bool isRel = true;

        if (index < 3 && !list_cell_guess[index + 1].IsFull())
        {
            cur_select = index + 1;
            Invoke("ChangeSelectCell", 0.1f);
            for (int j = 0; j < list_cell_guess.Count; j++)
            {
                if (!list_cell_guess[j].IsFull())
                {
                    isFull = false;
                }
            }
        }
        else
        {
            for (int j = 0; j < list_cell_guess.Count; j++)
            {
                if (!list_cell_guess[j].IsFull())
                {
                    isFull = false;
                    cur_select = j;
                    Invoke("ChangeSelectCell", 0.1f);
                    break;
                }
            }
        }

        for (int j = 0; j < list_cell_guess.Count; j++)
        {
            if (!list_cell_guess[j].IsRel())
            {
                isRel = false;
            }
        }

        // All slots full and correct: each index is queued for its staggered animation, and
        // ConfirmWord carries true only for the last slot, 3. The mask stays up until LoadEnd
        // clears it. Full but wrong sends CheckWrong to every slot and leaves the slots filled.
        if (isFull)
        {
            if (isRel)
            {
                for (int j = 0; j < list_cell_guess.Count; j++)
                {
                    queue_confirm_index.Enqueue(j);
                    EventCenter.Broadcast(EventType.ConfirmWord, j, j == 3);
                }
                cur_select = -1;
                Success();
                SetMask(true);

                tempCoinCount += 20;
                // The coin display updates a second after the confirm broadcasts.
                Invoke("ChangeTempCoinCount", 1f);

            }
            else
            {
                for (int j = 0; j < list_cell_guess.Count; j++)
                    EventCenter.Broadcast(EventType.CheckWrong, j);
            }
        }
    }

    private void Success()
    {
        UMMgr.UMEvent("caitu_data", UserMgr.Instance.GuessLv + "_pass");
        // LoadEnd runs 2 s after the win, which leaves time for the queued animations to play.
        Invoke("LoadEnd", 2f);
    }

    /// <summary>
    /// Advances the level, broadcasts JoinPool, sets redEndState to 2 and opens the red view; the
    /// next level is not loaded here.
    /// </summary>
    private void LoadEnd()
    {
        SetMask(false);
        UserMgr.Instance.GuessLvup();
        EventCenter.Broadcast(EventType.JoinPool);
        UserMgr.Instance.redEndState = 2;
        AdMgr.HideBannerAd();
        UIMgr.Instance.Show(Paths.VIEW_RED, 0, false, null);
    }

    private bool isPlayingAnim;
    void Update()
    {
        // Releases at most one queued index at a time. isPlayingAnim stays set until CanShowNext
        // runs 0.1 s later, so the four slots animate about 0.1 s apart.
        if (!isPlayingAnim && queue_confirm_index.Count > 0)
        {
            ShowWordConfirm(queue_confirm_index.Dequeue());
            isPlayingAnim = true;
        }
        // Adds the full CD_GUESS_DURTIME to the stored DUR_TIME_GUESS each time the accumulator
        // reaches it; resetting to zero drops that frame's overshoot.
        timer_guess += Time.deltaTime;
        if (timer_guess >= GameConst.CD_GUESS_DURTIME)
        {
            timer_guess = 0;
            RefreshGuessSumTime();
        }
    }

    private void ShowWordConfirm(int index)
    {
        EventCenter.Broadcast(EventType.ConfirmAnim, index);
        Invoke("CanShowNext", 0.1f);
    }

    private void CanShowNext()
    {
        isPlayingAnim = false;
    }

    public void ChangeTempCoinCount()
    {
        // The coin badge is hidden while the count is zero.
        Util.Get("node_yuanbao/node").SetActive(tempCoinCount > 0);
        Util.Get("node_yuanbao/node/text_yuanbao_count").Text.text = tempCoinCount.ToString();
    }

    public void ChangeTipCount()
    {
        // The tip badge is hidden when no tips remain; this method also runs on the ChangeTipCount
        // event.
        Util.Get("btn_tips/node").SetActive(UserMgr.Instance.TipCount > 0);

        Util.Get("btn_tips/node/text_tipCount").Text.text = UserMgr.Instance.TipCount.ToString();
    }
}

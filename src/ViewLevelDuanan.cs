/*
 * Runs a timed quiz round in which each question lays a phrase over the question cells, blanks one
 * character and puts two candidate answers on buttons. Refresh either sets up a new round or
 * resumes the countdown, depending on isPass. InitQuestion draws unused config entries until 21
 * have been shown, then grants a reward and resets. A right answer goes through RightAnim straight
 * to the next question; a wrong one stops the timer and WrongAnim hands ContinuePlay and GiveUp to
 * a follow-up view. AnswerTimer counts down the shared timer field, and Update separately adds
 * elapsed play time to a stored total.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

[BindPrefabV(Paths.VIEW_LEVEL_DUANAN)]
public class ViewLevelDuanan : ViewBase
{
    private Text text_duananCount;
    private Text text_time;
    private Image img_bar;
    private Image img_point;
    private Text text_bar;
    private CellDuananQuestion[] array_cells;
    private UnityArmatureComponent man1;
    private UnityArmatureComponent man2;

    /// <summary>
    /// Weights handed to Tool.GetRandomIndexByWeight in Reward; indexes 0, 1 and 2 select the
    /// reward kinds whose counts Reward sets.
    /// </summary>
    private int[] rewardWeight = new int[3] { 45, 45, 10 };
    private DataDuanan curData;
    /// <summary>
    /// Config indexes already used this round; its Count doubles as the number of questions shown
    /// so far and drives both the progress bar and the end-of-round check at 21.
    /// </summary>
    private List<int> list_id = new List<int>();
    /// <summary>
    /// Seconds left in the round; AnswerTimer decrements it once per second and only Refresh resets
    /// it to 120 for a new round, so it carries across questions.
    /// </summary>
    private int timer = 120;
    /// <summary>
    /// Index of the cell blanked by InitQuestion; both answer handlers write the chosen answer into
    /// this cell.
    /// </summary>
    private int curEmptyIndex = 0;
    /// <summary>
    /// Counts ad-based continues in the current round; reset to zero when Refresh sets up a new
    /// round and used only to label the analytics event.
    /// </summary>
    public int adCount;
    private int rightCount;
    /// <summary>
    /// Chosen at random per question: when true, button answer1 carries the correct answer
    /// curData.T and answer2 the wrong one curData.F; otherwise they are swapped.
    /// </summary>
    private bool isLeftTrue;

    /// <summary>
    /// True means the next Refresh sets up a fresh round; false means a round is in progress and
    /// Refresh only restarts the countdown. Set true on passing, giving up and timing out.
    /// </summary>
    private bool isPass = true;
    public override void InitUI()
    {
        text_duananCount = Util.Get("node_normal/text_count").Text;
        text_time = Util.Get("node_play/img_timebg/text_time").Text;
        img_bar = Util.Get("node_play/img_barbg/img_bar").Img;
        img_point = Util.Get("node_play/img_barbg/img_point").Img;
        text_bar = Util.Get("node_play/img_barbg/img_point/text_bar").Text;
        array_cells = Util.Get("node_play/node_cell").Trans.GetComponentsInChildren<CellDuananQuestion>();
        man1 = Util.Get("node_man1").Trans.GetComponentInChildren<UnityArmatureComponent>();
        man2 = Util.Get("node_man2").Trans.GetComponentInChildren<UnityArmatureComponent>();
    }

    public override void InitBtn()
    {
        Util.Get("btn_back").AddListener(ClickBack);
        Util.Get("node_normal/btn_play").AddListener(ClickPlay);
        Util.Get("node_play/answer1").AddListener(ClickAnswer1);
        Util.Get("node_play/answer2").AddListener(ClickAnswer2);
        Util.Get("node_play/img_barbg/btn_reward").AddListener(ClickReward);
    }

    /// <summary>
    /// Seconds of play time not yet added to the stored total; Update flushes it in whole
    /// CD_DUANAN_DURTIME steps and ClickPlay resets it.
    /// </summary>
    private float timer_duanan;
    public void Refresh()
    {
        SetMask(false);
        if (isPass)
        {
            adCount = 0;
            isPass = false;
            Util.Get("node_normal").SetActive(true);
            Util.Get("node_play").SetActive(false);
            // A new round only loads its first question when daily chances remain; otherwise the
            // normal panel just shows the out-of-chances message.
            if (DailyMgr.Instance.Count_Duanan > 0)
            {
                text_duananCount.text = $"今天还剩{DailyMgr.Instance.Count_Duanan}次断案机会";
                list_id = new List<int>();
                curData = null;
                timer = 120;
                text_time.text = timer.ToString();
                rightCount = 0;
                // The first question is drawn while node_play is still hidden, so the play panel
                // is already filled when ClickPlay reveals it.
                InitQuestion();
            }
            else
            {
                text_duananCount.text = "没有案子可断了，明日再来吧";
                return;
            }
        }
        else
        {
            StartTimer();
        }
    }

    public override void Enable()
    {

    }

    private void InitQuestion()
    {
        // list_id holds one id per question already shown, so reaching 21 here means the 21st
        // question has just been moved past. ContinuePlay, which the wrong-answer view also
        // receives, leads here too, so this counts questions passed rather than correct answers.
        // Refresh then runs with isPass true and resets for another attempt.
        if (list_id.Count >= 21)
        {
            MonoSingleton<AudioMgr>.Instance.PlayAudio("duanan_success", 1, false);
            isPass = true;
            // The label prefix is the daily cap minus Count_Duanan; with a cap of 5 and 3 left it
            // reads 2_pass.
            UMMgr.UMEvent("duanan_data", ((GameConst.COUNT_DUANAN - DailyMgr.Instance.Count_Duanan)) + "_pass");
            StopTimer();
            AdMgr.HideBannerAd();
            Reward();
            Refresh();
            return;
        }

        man1.animation.Play("daiji");
        man2.animation.Play("daiji");

        SetMask(false);

        // Progress uses the questions done before the one about to be drawn: with 7 ids in list_id
        // the bar fills to 7/21 ≈ 0.33 and the marker moves to x = -315 + 30*7 = -105; at 21 it
        // would reach 315.
        img_bar.DOFillAmount(list_id.Count / 21f, 0.2f);

        img_point.transform.DOLocalMove(new Vector3(-315 + 30 * list_id.Count, 32), 0.2f);
        text_bar.text = list_id.Count + "/21";

        curData = ConfigDataMgr.Instance.list_duanan[GetDataId()];

        // Only the first cell whose character equals the correct answer is blanked, so a phrase
        // that repeats that character still gets one blank. Indexing assumes curData.Idiom has at
        // least as many characters as there are cells.
        bool isFirstEmpty = false;
        for (int i = 0; i < array_cells.Length; i++)
        {
            bool isEmpty = !isFirstEmpty && curData.Idiom[i].ToString() == curData.T;
            if (isEmpty)
            {
                curEmptyIndex = i;
                isFirstEmpty = true;
            }
            array_cells[i].Init(i, curData.Idiom[i].ToString(), isEmpty);
        }
        // Random.Range with int arguments excludes the upper bound, so this picks 0 or 1 with
        // equal chance.
        isLeftTrue = Random.Range(0, 2) == 0 ? true : false;
        Util.Get($"node_play/answer1/text_cell").Text.text = isLeftTrue ? curData.T : curData.F;
        Util.Get($"node_play/answer2/text_cell").Text.text = isLeftTrue ? curData.F : curData.T;
    }

    public void Reward()
    {
        // Counts use the int overload of Random.Range, whose upper bound is exclusive: type 0
        // gives 20 to 60, type 1 always 1 and type 2 gives 1 to 3. The pair is passed to
        // ViewConfirm once it is shown.
        var rewardType = Tool.GetRandomIndexByWeight(rewardWeight);
        int rewardCount = 0;
        switch (rewardType)
        {
            case 0:
                rewardCount = Random.Range(20, 61);
                break;
            case 1:
                rewardCount = 1;
                break;
            case 2:
                rewardCount = Random.Range(1, 4);
                break;
        }
        UIMgr.Instance.Show(Paths.VIEW_CONFIRM, 0, false, null);
        UIMgr.Instance.ViewParent.GetComponentInChildren<ViewConfirm>().Init(rewardType, rewardCount);
    }

    private void PlayRightAnim()
    {
        StartCoroutine("RightAnim");
    }

    private void PlayWrongAnim()
    {
        StartCoroutine("WrongAnim");
    }

    /// <summary>
    /// Plays the first four cells' animations 0.1 s apart, then waits a further 0.4 s, about 0.8 s
    /// in all, before loading the next question. The countdown keeps running throughout, and
    /// img_mask stays active for the whole sequence.
    /// </summary>
    private IEnumerator RightAnim()
    {
        SetMask(true);
        for (int i = 0; i < 4; i++)
        {
            array_cells[i].PlayAnim();
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(0.4f);
        ContinuePlay();
        SetMask(false);
    }

    /// <summary>
    /// Marks the four cells wrong, waits 0.4 s and then opens the failure view with ContinuePlay
    /// and GiveUp as its two outcomes. The answer handler has already stopped the timer before this
    /// runs.
    /// </summary>
    private IEnumerator WrongAnim()
    {
        SetMask(true);
        for (int i = 0; i < 4; i++)
        {
            array_cells[i].Wrong();
        }
        yield return new WaitForSeconds(0.4f);
        UIMgr.Instance.Show(Paths.VIEW_DUANAN_FALSE, 1, false, null);
        UIMgr.Instance.ViewParent.GetComponentInChildren<ViewDuananFalse>().Init(curData, ContinuePlay, GiveUp);
        SetMask(false);
    }

    /// <summary>
    /// Draws uniformly over the config list until it hits an id not used this round, then records
    /// it. It relies on the list holding more entries than the ids already drawn, which with 21 per
    /// round means at least 21 entries.
    /// </summary>
    private int GetDataId()
    {
        int id = 0;
        do
        {
            id = Random.Range(0, ConfigDataMgr.Instance.list_duanan.Count);
        }
        while (list_id.Contains(id));
        list_id.Add(id);
        return id;
    }
    private void ClickBack()
    {
        UMMgr.UMEvent("duanan_data", "exit");
        UIMgr.Instance.Show(Paths.VIEW_HOME, 0, true, null);
    }

    /// <summary>
    /// Starting play uses up one daily chance and restarts the countdown from whatever timer holds,
    /// which Refresh set to 120 for a new round.
    /// </summary>
    private void ClickPlay()
    {
        if (DailyMgr.Instance.Count_Duanan > 0)
        {
            // StopTimer comes first so that a countdown still running cannot end up alongside the
            // new one.
            StopTimer();
            timer_duanan = 0;
            text_time.text = timer.ToString();
            StartTimer();
            DailyMgr.Instance.ChangeDuananCount();
            UMMgr.UMEvent("duanan_data", ((GameConst.COUNT_DUANAN - DailyMgr.Instance.Count_Duanan)) + "_enter");
            Util.Get("node_normal").SetActive(false);
            Util.Get("node_play").SetActive(true);
        }
        else
        {
            UIMgr.Instance.ShowTip("今日次数已用尽", 40, 0f, default(Vector3), true);
        }
    }

    private void ClickReward()
    {
        UMMgr.UMEvent("duanan_data", "explain");
        UIMgr.Instance.Show(Paths.VIEW_DUANAN_REWARD_INFO, 0, false, null);
    }
    /// <summary>
    /// Writes whichever answer is on button 1 into the blank before judging. A correct pick keeps
    /// the clock running; a wrong one stops it before the failure view appears.
    /// </summary>
    private void ClickAnswer1()
    {
        array_cells[curEmptyIndex].InputEmpty(isLeftTrue ? curData.T : curData.F);
        if (isLeftTrue)
        {
            rightCount++;
            PlayRightAnim();
            MonoSingleton<AudioMgr>.Instance.PlayAudio("duanan_true", 1, false);
            man1.animation.Play("win");
            man2.animation.Play("lose");
        }
        else
        {
            StopTimer();
            MonoSingleton<AudioMgr>.Instance.PlayAudio("duanan_false", 1, false);
            man1.animation.Play("lose");
            man2.animation.Play("win");
            PlayWrongAnim();
        }
    }

    /// <summary>
    /// Mirror of ClickAnswer1 for button 2: the answer is right when isLeftTrue is false.
    /// </summary>
    private void ClickAnswer2()
    {
        array_cells[curEmptyIndex].InputEmpty(isLeftTrue ? curData.F : curData.T);
        if (isLeftTrue)
        {
            StopTimer();
            MonoSingleton<AudioMgr>.Instance.PlayAudio("duanan_false", 1, false);
            man1.animation.Play("win");
            man2.animation.Play("lose");
            PlayWrongAnim();
        }
        else
        {
            MonoSingleton<AudioMgr>.Instance.PlayAudio("duanan_true", 1, false);
            man1.animation.Play("lose");
            man2.animation.Play("win");
            rightCount++;
            PlayRightAnim();
        }
    }

    private void ContinuePlay()
    {
        InitQuestion();
    }
    /// <summary>
    /// Only counts and reports an ad continue; it does not itself change the question or the timer.
    /// </summary>
    public void AdContinuePlay()
    {
        adCount++;
        UMMgr.UMEvent("duanan_data", ((GameConst.COUNT_DUANAN - DailyMgr.Instance.Count_Duanan)) + "_revive_" + adCount);
    }

    /// <summary>
    /// Ends the round as a failure. isPass must be set before Refresh so that Refresh resets the
    /// round rather than resuming the timer.
    /// </summary>
    private void GiveUp()
    {
        MonoSingleton<AudioMgr>.Instance.PlayAudio("duanan_fail", 1, false);
        UMMgr.UMEvent("duanan_data", ((GameConst.COUNT_DUANAN - DailyMgr.Instance.Count_Duanan)) + "_fail");
        isPass = true;
        Refresh();
    }
    /// <summary>
    /// StopCoroutine with a string only stops coroutines started with the same string, which is why
    /// StartCoroutine is also called by name. Stopping first keeps a single countdown, since two
    /// would each decrement timer.
    /// </summary>
    public void StartTimer()
    {
        StopCoroutine("AnswerTimer");
        StartCoroutine("AnswerTimer");
    }

    public void StopTimer()
    {
        StopCoroutine("AnswerTimer");
    }

    /// <summary>
    /// Reaching the end of the loop means time is up: the round is reported as failed, isPass is
    /// set, and the time-out view gets rightCount plus Refresh as its callback to reset the round.
    /// Stopping the coroutine by name cancels this ending as well.
    /// </summary>
    private IEnumerator AnswerTimer()
    {
        while (timer > 0)
        {
            yield return new WaitForSeconds(1f);
            timer--;
            text_time.text = timer.ToString();
        }

        UMMgr.UMEvent("duanan_data", ((GameConst.COUNT_DUANAN - DailyMgr.Instance.Count_Duanan)) + "_fail");
        isPass = true;
        MonoSingleton<AudioMgr>.Instance.PlayAudio("duanan_fail", 1, false);
        UIMgr.Instance.Show(Paths.VIEW_DUANAN_TIME_OUT, 0, false, null);
        UIMgr.Instance.ViewParent.GetComponentInChildren<ViewDuananTimeOut>().Init(rightCount, Refresh);
    }
    private void SetMask(bool state)
    {
        Util.Get("img_mask").SetActive(state);
    }

    /// <summary>
    /// Each time the accumulator reaches CD_DUANAN_DURTIME, the whole interval is added to the
    /// stored DUR_TIME_DUANAN. With an interval of 10 s, 25 s of play adds 20 and leaves about 5 in
    /// timer_duanan.
    /// </summary>
    void Update()
    {
        timer_duanan += Time.deltaTime;
        if (timer_duanan >= GameConst.CD_DUANAN_DURTIME)
        {
            timer_duanan = 0;
            RefreshDuananSumTime();
        }
    }

    /// <summary>
    /// Reads, adds and writes the stored total; it adds the fixed interval rather than the exact
    /// elapsed time.
    /// </summary>
    public void RefreshDuananSumTime()
    {
        Debug.Log("更新断案时间");
        var sumTime = DataMgr.Instance.Get<int>(DataKey.DUR_TIME_DUANAN);
        DataMgr.Instance.Set<int>(DataKey.DUR_TIME_DUANAN, sumTime + GameConst.CD_DUANAN_DURTIME);
    }

}

/*
 * Drives one letter cell of a word grid whose view is the ViewLevel passed to Init. A cell is
 * either prefilled and confirmed from the start, or an answer slot the player fills. A click
 * selects the slot through the ViewLevel and empties it. SelectAnswer fills the selected slot.
 * Each change hands the old answer back through RemoveAnswer and broadcasts CheckAnswer with the
 * cell index. Verdicts return as EventCenter broadcasts keyed by cell index: they recolor the cell
 * through ShowCell, shake or pop it, or show a one-time guide, and ConfirmWord locks the cell and
 * can launch three flying coins.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[BindPrefabV(Paths.CELL_WORD_PATH)]
public class Cell_word : PoolBase
{
    /// <summary>
    /// Expected word; SelectAnswer compares the filled string with it to set isRel.
    /// </summary>
    private string relWord = "";
    public string curWord = "";
    private Text text_word;
    private Image img_select;
    private Image img_yellow;
    private Image img_white;
    private Image img_green;

    private string color_red = "#C12C2C";
    private string color_black = "#282828";
    private string color_white = "#FFFFFF";

    /// <summary>
    /// index is this cell's grid position, matched against broadcast indices; curIndex is the index
    /// of the answer filling the cell, or -1 while the slot is empty.
    /// </summary>
    private int index;
    private int curIndex;

    private bool isSelect = false;
    private bool isRel = false;
    private bool isFull = false;
    private bool isConfirm = false;
    private bool isAnswer;

    private ViewLevel viewLevel;

    /// <summary>
    /// Number of coins launched by the current CoinAnim chain; ConfirmWord resets it to 0 before
    /// starting.
    /// </summary>
    private int AnimCount;

    public override void InitUI()
    {
        text_word = Util.Get("node/text_word").Text;
        img_select = Util.Get("node/img_select").Img;
        img_yellow = Util.Get("node/img_yellow").Img;
        img_green = Util.Get("node/img_green").Img;
        img_white = Util.Get("node/img_white").Img;
    }

    public override void InitBtn()
    {
        Util.Self.AddListener(Click);
    }

    public override void Init()
    {
        img_select.gameObject.SetActive(isSelect);
    }

    /// <summary>
    /// Prefilled cells (isAnswer false) start showing word, full, correct and confirmed, with
    /// curIndex equal to index. Answer slots start empty and open with curIndex -1. Selection is
    /// cleared either way.
    /// </summary>
    public void Init(int index, string word, ViewLevel viewLevel, bool isAnswer = false)
    {
        this.viewLevel = viewLevel;
        relWord = word;
        curWord = "";
        this.index = index;
        this.curIndex = -1;
        curIndex = isAnswer ? -1 : index;

        this.isSelect = false;
        this.isConfirm = !isAnswer;
        this.isRel = !isAnswer;
        this.isFull = !isAnswer;

        Util.Get("node/text_index").Text.text = index.ToString();
        this.text_word.text = isAnswer ? "" : word;

        InitShow();
    }

    /// <summary>
    /// Init sets isFull and isConfirm to the same value, so this shows the white background and
    /// hides the yellow one in both cases; the highlight follows isSelect and the text returns to
    /// color_black.
    /// </summary>
    private void InitShow()
    {
        img_white.gameObject.SetActive(!isFull || isConfirm);
        img_yellow.gameObject.SetActive(isFull && !isConfirm);
        img_select.gameObject.SetActive(isSelect);
        img_green.gameObject.SetActive(false);
        text_word.color = Tool.HexadecimalToColor(color_black);
    }

    public bool IsRel()
    {
        return isRel;
    }

    public bool IsFull()
    {
        return isFull;
    }

    public bool IsConfirm()
    {
        return isConfirm;
    }

    public override void RegisterEvent()
    {
        EventCenter.AddListener<int>(EventType.ConfirmAnim, ConfirmAnim);
        EventCenter.AddListener<int>(EventType.CheckWrong, CheckWrong);
        EventCenter.AddListener<int>(EventType.CheckGuideWrong, CheckGuideWrong);
        EventCenter.AddListener<int>(EventType.CheckNormal, CheckNormal);
        EventCenter.AddListener(EventType.JoinPool, JoinPool);
        EventCenter.AddListener<int>(EventType.ClickTip_word, ClickTip_word);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener<int>(EventType.ConfirmAnim, ConfirmAnim);
        EventCenter.RemoveListener<int>(EventType.CheckWrong, CheckWrong);
        EventCenter.RemoveListener<int>(EventType.CheckGuideWrong, CheckGuideWrong);
        EventCenter.RemoveListener<int>(EventType.CheckNormal, CheckNormal);
        EventCenter.RemoveListener(EventType.JoinPool, JoinPool);
        EventCenter.RemoveListener<int>(EventType.ClickTip_word, ClickTip_word);
    }

    /// <summary>
    /// Only the cell whose index equals the argument stays highlighted, so calling this on every
    /// cell moves the selection.
    /// </summary>
    public void SelectCell(int index)
    {
        isSelect = this.index == index;
        img_select.gameObject.SetActive(isSelect);
    }

    /// <summary>
    /// The argument is an answer index, matched against curIndex rather than the cell index. An
    /// open cell holding that answer hands it back through RemoveAnswer and empties itself, leaving
    /// the background as it was.
    /// </summary>
    private void ClickTip_word(int index)
    {
        if (!isConfirm)
        {
            if (index == curIndex)
            {
                viewLevel.RemoveAnswer(curIndex);
                isFull = false;
                curWord = "";
                curIndex = -1;
                text_word.text = "";
            }
        }
    }

    /// <summary>
    /// Acts only on the selected open cell. An answer already held is handed back to the ViewLevel
    /// before being replaced. The new string and its answer index are then stored, the cell turns
    /// yellow, and CheckAnswer is broadcast with this cell's index. A confirmed cell only logs an
    /// error.
    /// </summary>
    public void SelectAnswer(int index, string str)
    {
        if (isSelect && !isConfirm)
        {
            // isRel is updated only here, from an exact string match with relWord.
            isRel = relWord == str;

            if (isFull)
            {
                isFull = false;
                viewLevel.RemoveAnswer(curIndex);
            }
            ShowCell(1);
            isFull = true;
            curWord = str;
            curIndex = index;
            text_word.text = str;

            EventCenter.Broadcast(EventType.CheckAnswer, this.index);
        }
        else if (isConfirm)
        {
            Debug.LogError(string.Format("错误,当前格子已提交{0}", index));
        }
    }

    /// <summary>
    /// Confirmed cells ignore clicks. Otherwise the ViewLevel moves the selection here, any held
    /// answer is handed back and the guide is hidden. CheckAnswer is then broadcast and the cell
    /// shows the white empty state.
    /// </summary>
    private void Click()
    {
        if (!isConfirm)
        {
            viewLevel.SelectCell(index);

            if (isFull)
            {
                isFull = false;
                viewLevel.RemoveAnswer(curIndex);
                curWord = "";
                curIndex = -1;
                text_word.text = curWord;
                UIMgr.Instance.HideGuide();
            }

            EventCenter.Broadcast(EventType.CheckAnswer, this.index);

            ShowCell(0);
        }
    }

    /// <summary>
    /// Sets isConfirm with no correctness check; after that, clicks, ClickTip_word, SelectAnswer
    /// and CheckNormal leave the cell alone.
    /// </summary>
    public void ConfirmWord(bool isShowCoinAnim)
    {
        isConfirm = true;
        if (isShowCoinAnim)
        {
            AnimCount = 0;
            // StartCoroutine with a string requires the method to keep the exact name CoinAnim.
            StartCoroutine("CoinAnim");
        }
    }

    /// <summary>
    /// Each run takes a coin from the pool under the ViewLevel's NodeCoinAnim node, puts it on this
    /// cell and sends it toward node_yuanbao. It then waits 0.2 s and restarts itself while
    /// AnimCount is below 3. From 0 the runs leave the count at 1, 2 and 3, so three coins leave
    /// 0.2 s apart.
    /// </summary>
    IEnumerator CoinAnim()
    {
        var obj = PoolMgr.Instance.OutPool(Paths.NODE_COIN_ANIM,
            UIMgr.Instance.ViewParent.GetComponentInChildren<ViewLevel>().transform.Find("NodeCoinAnim"));
        obj.transform.position = transform.position;

        obj.GetComponent<NodeCoinAnim>().Show(UIMgr.Instance.ViewParent.GetComponentInChildren<ViewLevel>().transform.Find("node_yuanbao"));
        AnimCount++;

        yield return new WaitForSeconds(0.2f);
        if (AnimCount < 3)
        {
            StartCoroutine("CoinAnim");
        }
    }

    private void ConfirmAnim(int index)
    {
        if (this.index == index)
        {
            // Scales to 1.2 over 0.1 s and yoyos back, a 0.2 s pop that ends at the starting
            // scale, while the cell switches to the green confirmed state.
            transform.DOScale(new Vector3(1.2f, 1.2f), 0.1f).SetLoops(2, LoopType.Yoyo);
            ShowCell(3);
        }
    }

    private void CheckWrong(int index)
    {
        if (this.index == index)
        {
            if (!isConfirm)
            {
                // Red text on yellow marks a wrong fill only while the cell is open; the shake
                // below plays on confirmed cells too.
                ShowCell(2);
            }
            // Six yoyo loops of a 2-unit move left, 0.05 s each, make three round trips in 0.3 s
            // and end where the cell started because the loop count is even.
            transform.DOBlendableLocalMoveBy(new Vector3(-2, 0), 0.05f).SetLoops(6, LoopType.Yoyo);
        }
    }

    private void CheckGuideWrong(int index)
    {
        // The GUIDE_WRONG flag in DataMgr limits this to the first wrong fill; once it is 1, later
        // calls skip the guide.
        if (this.index == index && DataMgr.Instance.Get<int>("GUIDE_WRONG") == 0)
        {
            UMMgr.UMEvent_Guide(2, "IdiomWrong");
            UIMgr.Instance.ShowGuidePoint(transform, ArrowPoint.Down);
            UIMgr.Instance.ShowGuideDesc(new Vector3(0, -250), "点击错字可撤回");
            DataMgr.Instance.Set<int>("GUIDE_WRONG", 1);
        }
    }

    /// <summary>
    /// Undoes the red state: an open cell goes back to yellow if it holds an answer, white if not.
    /// </summary>
    private void CheckNormal(int index)
    {
        if (this.index == index && !isConfirm)
        {
            if (isFull)
            {
                ShowCell(1);
            }
            else
            {
                ShowCell(0);
            }
        }
    }

    /// <summary>
    /// Parameterless overload so the no-argument JoinPool broadcast can reach PoolBase.JoinPool
    /// with a null parent.
    /// </summary>
    private void JoinPool()
    {
        JoinPool(null);
    }

    /// <summary>
    /// States: 0 empty (white, color_black text), 1 filled (yellow, color_black), 2 wrong (yellow,
    /// color_red), 3 confirmed (green, color_white). Other values change nothing, and the selection
    /// image is not touched here.
    /// </summary>
    private void ShowCell(int state)
    {
        switch (state)
        {
            case 0:
                img_white.gameObject.SetActive(true);
                img_green.gameObject.SetActive(false);
                img_yellow.gameObject.SetActive(false);
                text_word.color = Tool.HexadecimalToColor(color_black);
                break;

            case 1:
                img_white.gameObject.SetActive(false);
                img_green.gameObject.SetActive(false);
                img_yellow.gameObject.SetActive(true);
                text_word.color = Tool.HexadecimalToColor(color_black);
                break;

            case 2:
                img_white.gameObject.SetActive(false);
                img_green.gameObject.SetActive(false);
                img_yellow.gameObject.SetActive(true);

                text_word.color = Tool.HexadecimalToColor(color_red);
                break;

            case 3:
                img_white.gameObject.SetActive(false);
                img_green.gameObject.SetActive(true);
                img_yellow.gameObject.SetActive(false);
                text_word.color = Tool.HexadecimalToColor(color_white);
                break;
        }
    }
}

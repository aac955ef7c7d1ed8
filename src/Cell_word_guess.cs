/*
 * Letter cell of the guess view that talks to the level only through EventCenter. Every cell hears
 * every SelectCell, SelectAnswer, ConfirmWord, ConfirmAnim and CheckWrong broadcast and filters by
 * cellIndex. A click broadcasts SelectCell, which highlights the matching cell and clears the
 * others. SelectAnswer then fills the selected cell and broadcasts CheckAnswerGuess. IsRel works
 * out correctness on demand, and ConfirmWord locks a cell only when it is right.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[BindPrefabV(Paths.CELL_WORD_GUESS_PATH)]
public class Cell_word_guess : PoolBase
{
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
    /// cellIndex is this cell's position; curIndex is the index of the answer last placed here, -1
    /// before any.
    /// </summary>
    public int cellIndex;
    public int curIndex = -1;

    private bool isSelect = false;
    private bool isRel = false;
    private bool isFull = false;
    private bool isConfirm = false;

    private int AnimCount;

    public override void InitUI()
    {
        text_word = Util.Get("text_word").Text;
        img_select = Util.Get("img_select").Img;
        img_yellow = Util.Get("img_yellow").Img;
        img_green = Util.Get("img_green").Img;
        img_white = Util.Get("img_white").Img;
    }

    public override void InitBtn()
    {
        Util.Self.AddListener(Click);
    }

    /// <summary>
    /// Resets fill and lock state for a new word. isSelect is kept, so the highlight still follows
    /// the last SelectCell broadcast.
    /// </summary>
    public void Init(int index, string word)
    {
        cellIndex = index;
        relWord = word;
        isFull = false;
        isRel = false;
        isConfirm = false;
        curWord = "";
        text_word.text = "";

        InitShow();
    }

    private void InitShow()
    {
        img_white.gameObject.SetActive(!isFull || isConfirm);
        img_yellow.gameObject.SetActive(isFull && !isConfirm);
        img_select.gameObject.SetActive(isSelect);
        img_green.gameObject.SetActive(false);
        text_word.color = Tool.HexadecimalToColor(color_black);
    }

    //输入答案(字符)
    private void InputAnswer(int index, string word)
    {
        // Every cell receives each SelectAnswer. The selected cell broadcasts RemoveAnswer for any
        // answer it held, stores the new one and turns yellow. An unselected cell holding the same
        // answer index drops it, so that answer does not show in two cells at once.
        if (isSelect)
        {
            if (isFull)
            {
                isFull = false;
                EventCenter.Broadcast(EventType.RemoveAnswer, curIndex);
            }
            ShowCell(1);
            isFull = true;
            curWord = word;
            curIndex = index;
            text_word.text = word;

            // CheckAnswerGuess carries the cell index to whichever listener judges the word.
            EventCenter.Broadcast(EventType.CheckAnswerGuess, cellIndex);
        }
        else
        {
            if (index == curIndex && curIndex != -1)
            {
                curIndex = -1;
                curWord = "";
                text_word.text = "";
                isFull = false;
            }
        }
    }

    public bool IsFull()
    {
        return isFull;
    }

    /// <summary>
    /// Computed from the current fill on each call, so it is false for an empty cell and changes as
    /// soon as the fill does.
    /// </summary>
    public bool IsRel()
    {
        return isFull && curWord == relWord;
    }

    /// <summary>
    /// 0 empty white, 1 filled yellow, 2 wrong yellow with color_red text, 3 confirmed green with
    /// color_white text; other values do nothing.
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

    public override void RegisterEvent()
    {
        EventCenter.AddListener<int>(EventType.SelectCell, SelectCell);
        EventCenter.AddListener<int, string>(EventType.SelectAnswer, InputAnswer);
        EventCenter.AddListener<int, bool>(EventType.ConfirmWord, ConfirmWord);
        EventCenter.AddListener<int>(EventType.ConfirmAnim, ConfirmAnim);
        EventCenter.AddListener<int>(EventType.CheckWrong, CheckWrong);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener<int>(EventType.SelectCell, SelectCell);
        EventCenter.RemoveListener<int, string>(EventType.SelectAnswer, InputAnswer);
        EventCenter.RemoveListener<int, bool>(EventType.ConfirmWord, ConfirmWord);
        EventCenter.RemoveListener<int>(EventType.ConfirmAnim, ConfirmAnim);
        EventCenter.RemoveListener<int>(EventType.CheckWrong, CheckWrong);
    }

    private void CheckWrong(int index)
    {
        if (cellIndex == index)
        {
            if (!isConfirm)
            {
                ShowCell(2);
            }
            // Completes any running shake or pop first, so tweens don't stack and drift the position.
            transform.DOKill(true);
            transform.DOBlendableLocalMoveBy(new Vector3(-2, 0), 0.05f).SetLoops(6, LoopType.Yoyo);
        }
    }

    /// <summary>
    /// Runs on every cell for each SelectCell broadcast, including the one this cell sends from
    /// Click.
    /// </summary>
    private void SelectCell(int index)
    {
        isSelect = index == cellIndex;
        img_select.gameObject.SetActive(isSelect);
    }

    /// <summary>
    /// An open cell selects itself by broadcast, hands any held answer back through RemoveAnswer,
    /// empties its text and shows the white state.
    /// </summary>
    private void Click()
    {
        Debug.Log("点击" + cellIndex);
        if (!isConfirm)
        {
            EventCenter.Broadcast(EventType.SelectCell, cellIndex);

            if (isFull)
            {
                isFull = false;
                EventCenter.Broadcast(EventType.RemoveAnswer, curIndex);
                curWord = "";
                text_word.text = curWord;
            }
            ShowCell(0);
        }
    }

    //确认自结果
    private void ConfirmWord(int index, bool isShowCoinAnim)
    {
        // Only the matching cell reacts. It locks only when IsRel holds, so a wrong cell still
        // takes clicks, while the coins fly whenever isShowCoinAnim is set.
        if (cellIndex == index)
        {
            if (IsRel())
            {
                isConfirm = true;
            }
            if (isShowCoinAnim)
            {
                AnimCount = 0;
                StartCoroutine("CoinAnim");
            }
        }
    }

    /// <summary>
    /// Three coins fly 0.3 s apart toward the ViewLevelGuess node_yuanbao: each run raises
    /// AnimCount from 0 to 1, 2, then 3 and restarts only while the count is below 3.
    /// </summary>
    IEnumerator CoinAnim()
    {
        var obj = PoolMgr.Instance.OutPool(Paths.NODE_COIN_ANIM,
            UIMgr.Instance.ViewParent.GetComponentInChildren<ViewLevelGuess>().transform.Find("NodeCoinAnim"));
        obj.transform.position = transform.position;

        obj.GetComponent<NodeCoinAnim>().Show(UIMgr.Instance.ViewParent.GetComponentInChildren<ViewLevelGuess>().transform.Find("node_yuanbao"));
        AnimCount++;

        yield return new WaitForSeconds(0.3f);
        if (AnimCount < 3)
        {
            StartCoroutine("CoinAnim");
        }
    }

    private void ConfirmAnim(int index)
    {
        if (this.cellIndex == index)
        {
            // Stops any running tween on the transform where it stands, so the pop below runs
            // alone.
            this.transform.DOKill();
            this.transform.DOScale(new Vector3(1.2f, 1.2f), 0.1f).SetLoops(2, LoopType.Yoyo);
            ShowCell(3);
        }
    }
}

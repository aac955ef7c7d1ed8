using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[BindPrefabV(Paths.VIEW_LEVEL)]
public class ViewLevel : ViewBase
{
    /// <summary>
    /// Grid indexes waiting for their confirm animation. Update releases one every 0.1 s.
    /// </summary>
    private Queue<int> queue_confirm_index = new Queue<int>();
    private Transform node_cell;
    private Transform node_answer;
    private NodeDoubleHit nodeDoubleHit;

    private DataLevel dataLevel;

    /// <summary>
    /// Grid index to its cell and to the character that belongs there.
    /// </summary>
    private Dictionary<int, Cell_word> dic_cell;
    private Dictionary<int, string> dic_word;

    private List<Cell_answer> list_answer;

    /// <summary>
    /// Answer tile index to the grid index of the cell it was last put in.
    /// </summary>
    private Dictionary<int, int> dic_answer_cell;

    private int cur_select = -1;

    private int doubleHitCount;

    private int tempCoinCount;
    public override void InitUI()
    {
        node_cell = Util.Get("node_cell").Trans;
        node_answer = Util.Get("node_answer").Trans;
        nodeDoubleHit = Util.Get("NodeDoubleHit").Trans.GetComponent<NodeDoubleHit>();
    }

    public override void InitBtn()
    {
        Util.Get("btn_back").AddListener(ClickBack);
        Util.Get("btn_tips").AddListener(ClickTips);
    }

    /// <summary>
    /// Lays the level out on the 9-wide grid: given characters show at once, blanks start empty,
    /// and one shuffled answer tile is taken per blank.
    /// </summary>
    public void RefreshData()
    {
        EventCenter.Broadcast(EventType.JoinPool);
        // A new level: the last one's end screen is made afresh when next shown.
        UIMgr.Instance.DestroyView(Paths.VIEW_END);
        dataLevel = ConfigDataMgr.Instance.GetLvData();
        queue_confirm_index.Clear();

        dic_cell = new Dictionary<int, Cell_word>();
        dic_word = new Dictionary<int, string>();
        for (int i = 0; i < dataLevel.cells.Count; i++)
        {
            for (int j = 0; j < dataLevel.cells[i].Count; j++)
            {
                dic_word[dataLevel.cells[i][j]] = dataLevel.idioms[i][j].ToString();
            }
        }
        var list_index = new List<int>(dic_word.Keys);
        list_index.Sort();
        foreach (var index in list_index)
        {
            var go = NormalSingleton<PoolMgr>.Instance.OutPool(Paths.CELL_WORD_NAME, node_cell);
            go.transform.SetAsLastSibling();
            go.GetComponent<RectTransform>().anchoredPosition = GetCellPos(index);
            dic_cell[index] = go.GetComponent<Cell_word>();
            dic_cell[index].Init(index, dic_word[index], this, dataLevel.blanks.Contains(index));
        }

        if (GameConst.GAMETYPE == GameType.Develop)
        {
            foreach (var develop in node_cell.GetComponentsInChildren<Cell_word_develop>())
                develop.JoinPool();
            for (int i = 0; i < 81; i++)
            {
                if (dic_word.ContainsKey(i)) continue;
                var go = NormalSingleton<PoolMgr>.Instance.OutPool(Paths.CELL_WORD_DEV_NAME, node_cell);
                go.GetComponent<RectTransform>().anchoredPosition = GetCellPos(i);
                go.GetComponent<Cell_word_develop>().Init(i);
            }
        }

        list_answer = new List<Cell_answer>();
        dic_answer_cell = new Dictionary<int, int>();
        var list_order = new List<int>();
        for (int i = 0; i < dataLevel.blanks.Count; i++)
        {
            list_order.Add(i);
        }
        Tool.SortRandom(list_order);
        for (int i = 0; i < list_order.Count; i++)
        {
            var go = NormalSingleton<PoolMgr>.Instance.OutPool(Paths.CELL_ANSWER_NAME, node_answer);
            go.transform.SetAsLastSibling();
            // Rows of 7, spaced 100 apart, like the picture guess mode.
            go.GetComponent<RectTransform>().anchoredPosition = new Vector2((i % 7 - 3) * 100, (-i / 7 + 1) * 100);
            go.transform.localScale = Vector3.one;
            list_answer.Add(go.GetComponent<Cell_answer>());
            list_answer[i].Init(i, dic_word[dataLevel.blanks[list_order[i]]], this);
        }

        doubleHitCount = 0;
        tempCoinCount = 0;
        ChangeTempCoinCount();
        ChangeTipCount();
        Util.Get("node_top/text_lv").Text.text = $"第{UserMgr.Instance.GameLv + 1}关";
        SelectCell(dataLevel.blanks[0]);
    }

    /// <summary>
    /// The 9 by 9 grid is centred, 80 apart; index 40 sits in the middle.
    /// </summary>
    private Vector2 GetCellPos(int index)
    {
        return new Vector2((index % 9 - 4) * 80, (4 - index / 9) * 80);
    }

    private void ClickBack()
    {
        // Left tiles still hear ClickTip, the picture guess's too; marked used, a tip no longer clicks them.
        list_answer?.ForEach(answer => answer.isUsed = true);
        AdMgr.HideBannerAd();
        AdMgr.ShowInterAd();
        UIMgr.Instance.Show(Paths.VIEW_HOME, 0, true, null);
    }

    /// <summary>
    /// One tip fills the selected cell, or else the first wrong or empty one, with its right tile.
    /// A tile already held by a wrong cell is taken back from it first.
    /// </summary>
    private void ClickTips()
    {
        if (UserMgr.Instance.TipCount > 0)
        {
            var cellIndex = GetTipIndex();
            if (cellIndex < 0) return;
            UserMgr.Instance.TipCount--;
            SelectCell(cellIndex);
            var answerIndex = GetAnswerIndex(cellIndex);
            if (list_answer[answerIndex].isUsed)
            {
                EventCenter.Broadcast(EventType.ClickTip_word, answerIndex);
                CheckAnswer(dic_answer_cell[answerIndex]);
            }
            EventCenter.Broadcast(EventType.ClickTip, answerIndex);
        }
        else
        {
            UserMgr.Instance.isGuessAddTip = false;
            UIMgr.Instance.Show(Paths.VIEW_ADDTIP, 0, false, null);
        }
    }

    /// <summary>
    /// A cell needs the tip when it is empty or holds a wrong character. Returns -1 when every
    /// blank is right.
    /// </summary>
    private int GetTipIndex()
    {
        if (cur_select >= 0 && !(dic_cell[cur_select].IsFull() && dic_cell[cur_select].IsRel()))
        {
            return cur_select;
        }
        foreach (var index in dataLevel.blanks)
        {
            if (!(dic_cell[index].IsFull() && dic_cell[index].IsRel()))
            {
                return index;
            }
        }
        return -1;
    }

    /// <summary>
    /// Prefers a free tile with the cell's character, then one held by a cell where it is wrong.
    /// </summary>
    private int GetAnswerIndex(int cellIndex)
    {
        for (int i = 0; i < list_answer.Count; i++)
        {
            if (list_answer[i].word == dic_word[cellIndex] && !list_answer[i].isUsed) return i;
        }
        for (int i = 0; i < list_answer.Count; i++)
        {
            if (list_answer[i].word == dic_word[cellIndex] && !dic_cell[dic_answer_cell[i]].IsRel()) return i;
        }
        return -1;
    }

    public override void RegisterEvent()
    {
        EventCenter.AddListener<int>(EventType.CheckAnswer, CheckAnswer);
        EventCenter.AddListener(EventType.ChangeTipCount, ChangeTipCount);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener<int>(EventType.CheckAnswer, CheckAnswer);
        EventCenter.RemoveListener(EventType.ChangeTipCount, ChangeTipCount);
    }

    /// <summary>
    /// On the first level the guide points at the tile that belongs in the selected cell.
    /// </summary>
    public void SelectCell(int index)
    {
        cur_select = index;
        foreach (var cell in dic_cell.Values)
        {
            cell.SelectCell(index);
        }
        if (UserMgr.Instance.GameLv == 0)
        {
            EventCenter.Broadcast(EventType.CheckGuideInput, GetAnswerIndex(index));
        }
    }

    /// <summary>
    /// answerIndex is the tile just clicked; it goes into the selected cell.
    /// </summary>
    public void SelectAnswer(int answerIndex)
    {
        // On the first level the guide's hint goes once a right tile is placed.
        if (UserMgr.Instance.GameLv == 0 && list_answer[answerIndex].word == dic_word[cur_select])
            UIMgr.Instance.HideGuide();
        dic_answer_cell[answerIndex] = cur_select;
        dic_cell[cur_select].SelectAnswer(answerIndex, list_answer[answerIndex].word);
    }

    public void RemoveAnswer(int answerIndex)
    {
        list_answer[answerIndex].RemoveAnswer();
    }

    /// <summary>
    /// Checks every idiom through cellIndex: a full one is confirmed when right and marked wrong
    /// otherwise; one not full goes back to normal. A filled cell moves the selection on to the
    /// next empty blank.
    /// </summary>
    private void CheckAnswer(int cellIndex)
    {
        for (int i = 0; i < dataLevel.cells.Count; i++)
        {
            var cells = dataLevel.cells[i];
            if (!cells.Contains(cellIndex)) continue;
            if (!cells.TrueForAll(index => dic_cell[index].IsFull()))
            {
                foreach (var index in cells)
                    EventCenter.Broadcast(EventType.CheckNormal, index);
            }
            else if (cells.TrueForAll(index => dic_cell[index].IsRel()))
            {
                ConfirmIdiom(cells);
            }
            else
            {
                doubleHitCount = 0;
                foreach (var index in cells)
                {
                    EventCenter.Broadcast(EventType.CheckWrong, index);
                    if (UserMgr.Instance.GameLv == 0 && !dic_cell[index].IsRel())
                        EventCenter.Broadcast(EventType.CheckGuideWrong, index);
                }
            }
        }

        if (dataLevel.blanks.TrueForAll(index => dic_cell[index].IsConfirm()))
        {
            cur_select = -1;
            Success();
        }
        else if (dic_cell[cellIndex].IsFull())
        {
            SelectNextEmpty();
        }
    }

    private void ConfirmIdiom(List<int> cells)
    {
        for (int j = 0; j < cells.Count; j++)
        {
            // Only the last character flies coins.
            dic_cell[cells[j]].ConfirmWord(j == cells.Count - 1);
            queue_confirm_index.Enqueue(cells[j]);
        }
        doubleHitCount++;
        nodeDoubleHit.Show(Mathf.Min(doubleHitCount, nodeDoubleHit.array_sp.Length));
        // Four coins an idiom, granted by ViewEnd; shown here when the coins land.
        tempCoinCount += 4;
        Invoke("ChangeTempCoinCount", 1f);
    }

    /// <summary>
    /// Walks the blanks from the selected one on, wrapping, to the first empty one. When every
    /// blank is full, no tile is left and the selection stays.
    /// </summary>
    private void SelectNextEmpty()
    {
        int start = dataLevel.blanks.IndexOf(cur_select);
        for (int i = 1; i <= dataLevel.blanks.Count; i++)
        {
            int index = dataLevel.blanks[(start + i) % dataLevel.blanks.Count];
            if (!dic_cell[index].IsFull())
            {
                SelectCell(index);
                return;
            }
        }
    }

    private void Success()
    {
        UserMgr.Instance.redEndState = 1;
        // Leaves 1 s for the confirm animations before the red packet flies.
        Invoke("ShowRed", 1f);
    }

    private void ShowRed()
    {
        var nodeRedAnim = NormalSingleton<PoolMgr>.Instance.OutPool(Paths.NODE_RED_ANIM, transform).GetComponent<NodeRedAnim>();
        nodeRedAnim.Play(Util.Get("NodeRedBtn").Trans, () =>
        {
            nodeRedAnim.JoinPool();
            AdMgr.HideBannerAd();
            UIMgr.Instance.Show(Paths.VIEW_RED, 0, false, null);
        });
    }

    private bool isPlayingAnim;
    void Update()
    {
        if (!isPlayingAnim && queue_confirm_index.Count > 0)
        {
            ShowWordConfirm(queue_confirm_index.Dequeue());
            isPlayingAnim = true;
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
        Util.Get("node_yuanbao/node").SetActive(tempCoinCount > 0);
        Util.Get("node_yuanbao/node/text_yuanbao_count").Text.text = tempCoinCount.ToString();
    }

    public void ChangeTipCount()
    {
        Util.Get("btn_tips/node").SetActive(UserMgr.Instance.TipCount > 0);
        Util.Get("btn_tips/node/text_tipCount").Text.text = UserMgr.Instance.TipCount.ToString();
    }
}

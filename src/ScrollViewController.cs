/*
 * Scrolls a long vertical list with a small pool of reused cell objects. Init sizes the content
 * for every row but creates only enough cells to cover the view plus two. Each frame, Update moves
 * a cell that has gone a row past an edge by cell_count rows, and the caller's callback refills
 * it. Row i sits at y = -(i + 0.5) * space_height inside content. Awake must run before Init
 * because it finds the Viewport/Content parent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class ScrollViewController : MonoBehaviour
{

    [Header("UI")]
    Transform content;
    Transform scrollview;

    [Header("配置")]
    [Space]
    public bool isContrary;

    int cell_count;
    int space_height;

    private void Awake()
    {
        content = transform.Find("Viewport/Content");
        scrollview = transform;
    }

    /// <summary>
    /// 初始化cell
    /// </summary>
    /// <param name="go">cell预制体</param>
    /// <param name="cell_maxCount">cell最大数量</param>
    /// <param name="space_height">间隔高度，默认等同于cell高度</param>
    /// <param name="action_refresh">刷新cell的委托</param>
    public void Init(GameObject go, int cell_maxCount, int space_height, Action<int, GameObject> action_refresh, int startIndex = 0)
    {
        this.cell_maxCount = cell_maxCount;
        this.space_height = space_height;

        // For example, a view 400 high with space_height 80 needs 5 rows, plus 2 gives 7 cells,
        // capped at cell_maxCount.
        cell_count = Mathf.CeilToInt(GetComponent<RectTransform>().sizeDelta.y / space_height) + 2;//*********可调

        cell_count = cell_count > cell_maxCount ? cell_maxCount : cell_count;

        cell_width = (int)go.GetComponent<RectTransform>().sizeDelta.x;
        cell_height = (int)go.GetComponent<RectTransform>().sizeDelta.y;

        InitList(go, startIndex, action_refresh);
    }

    private void InitList(GameObject go, int startIndex, Action<int, GameObject> action_refresh)
    {
        //设置content的大小
        content.GetComponent<RectTransform>().sizeDelta = new Vector3(scrollview.GetComponent<RectTransform>().sizeDelta.x, space_height * cell_maxCount);

        //生成预制体并隐藏
        for (int i = 0; i < cell_count; i++)
        {
            GameObject go_cell = UnityEngine.Object.Instantiate(go);

            go_cell.transform.localPosition = Vector3.zero;
            go_cell.transform.localScale = Vector3.one;

            // After parenting, RefreshCell below sets localPosition and localScale again, and that
            // is what places the cell within content.
            go_cell.transform.SetParent(content);

            ScrollViewCell cell = new ScrollViewCell(go_cell, i + startIndex, action_refresh);
            cell.RefreshCell(i + startIndex, GetPosByIndex(i + startIndex));

            list_cell.Add(cell);
        }

        // Starts scrolled to startIndex; for example, startIndex 3 with space_height 80 sets y to
        // 160, and startIndex 0 gives -80.
        content.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, (startIndex - 1) * space_height);
    }

    List<ScrollViewCell> list_cell = new List<ScrollViewCell>();
    int cell_height = 80;
    int cell_width = 300;
    int cell_maxCount = 30;

    /// <summary>
    /// 滚动到指定位置
    /// </summary>
    public void MoveToIndex(int index)
    {
        // Stops any running tween on content, so a new target starts from the current position.
        content.transform.DOKill();

        if (content.transform.localPosition.y < (index - 1f) * space_height && content.transform.localPosition.y + (index - 1f) * space_height > content.GetComponent<RectTransform>().sizeDelta.y / 2)
        {
            return;
        }

        if (content.transform.localPosition.y <= 10)
        {
            return;
        }

        // For example, index 5 with space_height 80 gives a target of y = 3.5 * 80 = 280.
        content.transform.DOLocalMove(new Vector3(0, (index - 1.5f) * space_height), 0.3f);
    }
    /// <summary>
    /// 向上滚动
    /// </summary>
    public void MoveUp()
    {
        if (content.transform.localPosition.y <= 0)
        {
            return;
        }
        // DOKill ends an unfinished move, so each call shifts one row from wherever the content
        // currently is.
        content.transform.DOKill();
        content.transform.DOBlendableLocalMoveBy(new Vector3(0, -space_height), 0.3f);
    }

    /// <summary>
    /// 向下滚动
    /// </summary>
    public void MoveDown()
    {
        // Stops once the content has scrolled the full cell_maxCount rows.
        if (content.transform.localPosition.y >= cell_maxCount * space_height)
        {
            return;
        }
        content.transform.DOKill();
        content.transform.DOBlendableLocalMoveBy(new Vector3(0, space_height), 0.3f);
    }

    private void Update()
    {
        for (int i = 0; i < list_cell.Count; i++)
        {
            SetToTop(list_cell[i]);
            SetToLast(list_cell[i]);
        }
    }

    private void SetToTop(ScrollViewCell cell)
    {
        // A cell at least a row above the view top is reused cell_count rows further down, unless
        // that index would reach cell_maxCount. For example, with space_height 80 and cell_count
        // 7, row 0 at y -40 with content at 120 reaches 80, so it becomes row 7 at y -600.
        if (cell.Go.transform.localPosition.y + content.localPosition.y >= space_height && cell.index + cell_count < cell_maxCount)
        {
            cell.index = cell.index + cell_count;
            cell.RefreshCell(cell.index, GetPosByIndex(cell.index));
            // Keeps sibling order following row order.
            cell.Go.transform.SetAsLastSibling();
        }
    }

    private void SetToLast(ScrollViewCell cell)
    {
        // In the mirror case, a cell below the pooled span moves up cell_count rows, never below
        // index 0.
        if (cell.Go.transform.localPosition.y + content.localPosition.y <= -space_height * cell_count && cell.index - cell_count >= 0)
        {
            cell.index = cell.index - cell_count;
            cell.RefreshCell(cell.index, GetPosByIndex(cell.index));
            cell.Go.transform.SetAsFirstSibling();
        }
    }

    private Vector3 GetPosByIndex(int index)
    {
        return new Vector3(0, -(index + 0.5f) * space_height, 0);
    }

    /// <summary>
    /// 自定义cell，拥有一些基本方法及属性
    /// </summary>
    public class ScrollViewCell
    {
        private GameObject go;
        public int index;
        public Action<int, GameObject> action_refresh;

        public GameObject Go { get { return go; } }

        public ScrollViewCell(GameObject go, int index, Action<int, GameObject> action_refresh)
        {
            this.go = go;
            this.index = index;
            this.action_refresh = action_refresh;
        }

        /// <summary>
        /// 刷新cell
        /// </summary>
        public void RefreshCell(int index, Vector3 pos)
        {
            go.transform.localPosition = pos;
            go.transform.localScale = Vector3.one;

            if (action_refresh != null)
            {
                // The caller fills the cell for its new index here.
                action_refresh(index, go);
            }
        }

        public void SetToLast()
        {

        }
    }
}

/*
 *算法流程：量较大的元素叠加并超过了原始数量，让最底端的Cell重新设置到最上端，并刷新内容（反之亦然）             
 暂时只能设置为静态item，并且pivot需要为（0, 1）锚点
 */

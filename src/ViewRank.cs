/*
 * Lists every rank title from config in a scroll view, with one pooled Cell_rank per entry, each
 * given its index and the need value of the user's current rank. The cells are built once in Init
 * and re-initialised in OnEnable when the view is shown again.
 */
using UnityEngine;
using UnityEngine.UI;

[BindPrefabV(Paths.VIEW_RANK)]
public class ViewRank : ViewBase
{
    private Transform content;

    private System.Collections.Generic.List<Cell_rank> list_rank;
    public override void InitUI()
    {
        Util.Get("node/text_title").Text.text = "人物称号";
        content = Util.Get("node/Scroll View/Viewport/Content").Trans;
    }

    public override void InitBtn()
    {
        Util.Get("node/btn_close").AddListener(ClickClose);
    }

    public override void Init()
    {
        InitList();
    }

    /// <summary>
    /// Skipped while list_rank is still null, before Init has built the list.
    /// </summary>
    private void OnEnable()
    {
        if (list_rank != null)
        {
            for (var i = 0; i < list_rank.Count; i++)
            {
                list_rank[i].Init(i,UserMgr.Instance.GetRank().need);
            }
        }
    }
    private void InitList()
    {
        list_rank = new System.Collections.Generic.List<Cell_rank>();
        // Content is 100 units tall per entry, and cell i sits at y=(i+0.5)*100, so the centres
        // fall at 50, 150, 250 and so on.
        content.GetComponent<RectTransform>().sizeDelta = new Vector2(600, ConfigDataMgr.Instance.list_rank.Count * 100);
        for (int i = 0; i < ConfigDataMgr.Instance.list_rank.Count; i++)
        {
            var go = NormalSingleton<PoolMgr>.Instance.OutPool(Paths.CELL_RANK_NAME, content);
            go.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, (i + 0.5f)* 100);
            Debug.Log(UserMgr.Instance.GetRank().need+"---");
            go.GetComponent<Cell_rank>().Init(i, UserMgr.Instance.GetRank().need);
            list_rank.Add(go.GetComponent<Cell_rank>());
        }
    }

    public void ClickClose()
    {
        Close();
    }
}

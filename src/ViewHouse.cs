/*
 * Lists one pooled Cell_house row per configured house inside a scroll view. Init builds the rows
 * once and sizes the content at 100 units per row. Each later enable re-inits the existing rows
 * with the current house's need.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[BindPrefabV(Paths.VIEW_HOUSE)]
public class ViewHouse : ViewBase
{
    #region 属性

    private Transform content;
    private List<Cell_house> list_house;

    #endregion

    public override void InitUI()
    {
        Util.Get("node/text_title").Text.text = "官邸";
        content = Util.Get("node/Scroll View/Viewport/Content").Trans;
    }

    public override void InitBtn()
    {
        Util.Get("node/btn_close").AddListener(ClickClose);
    }

    private void OnEnable()
    {
        // list_house stays null until Init builds the rows, so an enable before that does nothing.
        if(list_house!=null)
        {
            for (int i = 0; i < list_house.Count; i++)
            {
                list_house[i].Init(i, UserMgr.Instance.GetHouse().need);
            }
        }
    }

    public override void Init()
    {
        InitList();
    }

    #region init

    private void InitList()
    {
        list_house = new List<Cell_house>();
        var rect = content.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(600, (ConfigDataMgr.Instance.list_house.Count) * 100);
        for (int i = 0; i < ConfigDataMgr.Instance.list_house.Count; i++)
        {
            GameObject go = PoolMgr.Instance.OutPool(Paths.CELL_HOUSE_NAME, content);
            // Row i sits centered in its 100 unit band: i = 2 is placed at y = 250.
            go.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, (i + 0.5f) * 100);
            go.GetComponent<Cell_house>().Init(i, UserMgr.Instance.GetHouse().need);
            list_house.Add(go.GetComponent<Cell_house>());
        }
    }

    #endregion
    #region click

    public void ClickClose()
    {
        Close();
    }
    #endregion
}

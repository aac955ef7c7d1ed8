using UnityEngine;

[BindPrefabV(Paths.NODE_HERO_ARRAY_PATH)]
public class NodeHeroArray : PoolBase
{
    private int type;

    public void Init(int type)
    {
        this.type = type;
        Util.Get("node_top/text_title").Text.text = ConfigDataMgr.Instance.list_hero_type[type];
        InitCell();
    }

    /// <summary>
    /// Three columns 205 apart (x = -205, 0, 205 by n % 3) and rows 315 apart by n / 3, n counting
    /// the heroes of this type. For example, n = 4 goes to (0, 315).
    /// </summary>
    private void InitCell()
    {
        int n = 0;
        for (int i = 0; i < ConfigDataMgr.Instance.list_hero.Count; i++)
        {
            if (ConfigDataMgr.Instance.list_hero[i].type == type)
            {
                var go = PoolMgr.Instance.OutPool(Paths.CELL_HERO_NAME, Util.Get("node_hero").Trans);
                go.GetComponent<RectTransform>().anchoredPosition = new Vector2((n % 3 - 1) * 205, n / 3 * 315);
                go.GetComponent<Cell_hero>().Init(i);
                n++;
            }
        }
        // Height is ceil(children / 3) * 315 + 100. For example, 7 cells make 3 rows, which gives
        // 1045.
        Util.Self.RectTrans.sizeDelta = new Vector2(600, Mathf.Ceil(Util.Get("node_hero").Trans.childCount / 3f) * 315 + 100);
    }
}

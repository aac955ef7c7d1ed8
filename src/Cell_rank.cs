/*
 * A pooled row for one rank level, laid out like the house row. A need below curRankLv shows
 * img_unlock, an equal need shows img_cur, a higher need shows img_lock, and every row except
 * index 0 shows img_up.
 */
using UnityEngine;
using UnityEngine.UI;

[BindPrefabV (Paths.CELL_RANK_PATH)]
public class Cell_rank : PoolBase {
Image img_unlock;
Image img_lock;
Image img_cur;
Image img_up;
Text text_name;
Text text_need;
DataEvent data;

public override void InitUI () {
    img_unlock = Util.Get ("img_unlock").Img;
    img_lock = Util.Get ("img_lock").Img;
    img_cur = Util.Get ("img_cur").Img;
    img_up = Util.Get ("img_up").Img;
    text_name = Util.Get ("text_name").Text;
    text_need = Util.Get ("text_need").Text;
}
public void Init (int index, int curRankLv) {
    data = NormalSingleton<ConfigDataMgr>.Instance.list_rank[index];
    img_unlock.gameObject.SetActive (data.need < curRankLv);
    img_lock.gameObject.SetActive (data.need > curRankLv);
    img_cur.gameObject.SetActive (data.need == curRankLv);
    img_up.gameObject.SetActive (index != 0);
    text_name.text = data.name;
    // A need of 0 gives an empty label, so that level carries no requirement text.
    text_need.text = data.need == 0 ? "" : string.Format ("完成{0}关", data.need);
}
}

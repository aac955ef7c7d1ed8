/*
 * A pooled row for one house level. It compares the level's need with curHouseLv and shows the
 * unlocked, locked or current marker, and every row except index 0 shows the up connector. For
 * example, with curHouseLv 5, need 3 shows img_unlock, need 5 shows img_cur and need 8 shows
 * img_lock.
 */
using UnityEngine;
using UnityEngine.UI;

[BindPrefabV (Paths.CELL_HOUSE_PATH)]
public class Cell_house : PoolBase {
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
public void Init (int index, int curHouseLv) {
    data = NormalSingleton<ConfigDataMgr>.Instance.list_house[index];
    img_unlock.gameObject.SetActive (data.need < curHouseLv);
    img_lock.gameObject.SetActive (data.need > curHouseLv);
    img_cur.gameObject.SetActive (data.need == curHouseLv);
    img_up.gameObject.SetActive (index != 0);
    text_name.text = data.name;
    // A need of 0 leaves the requirement label blank; any other need fills in the formatted
    // requirement text.
    text_need.text = data.need == 0 ? "" : string.Format ("完成{0}关", data.need);
}
}

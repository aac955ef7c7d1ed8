/*
 * A pooled prize slot in a lucky draw that shows one of three reward kinds by type. It highlights
 * itself in response to AC_LuckySelectAnim broadcasts. While the selection moves, only the
 * matching slot's highlight shows at full opacity. On the final broadcast only the matching slot
 * keeps the highlight, and it blinks.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[BindPrefabV (Paths.CELL_LUCKY_AC_PATH)]
public class Cell_lucky_ac : PoolBase {
int index;
int type; //0,碎片，1手机，2,元宝
int count;

public void Init (int index, int type, int count) {
    this.index = index;
    this.type = type;
    this.count = count;
    RefreshShow ();
}

void RefreshShow () {
    Util.Get ("img_part_red").SetActive (type == 0);
    // Types 0 and 1 show a count with their label. Any other type, 2 included, shows a fixed label
    // with no count.
    Util.Get ("img_textbg/text_count").Text.text = type == 0 ? string.Format ("{0}碎片*{1}", GameConst.RED_hongbao, count) : type == 1 ? string.Format ("手机碎片*{0}", count) : "元宝";
    Util.Get ("img_part_phone").SetActive (type == 1);
    Util.Get ("img_coin").SetActive (type == 2);
}

void SelectAnim (int index, bool end) {
    if (end) {
        Util.Get ("img_select").SetActive (this.index == index);
        if (this.index == index) {
            EndAnim ();
        }
    } else {
        // Restores full opacity at once, in case an earlier EndAnim tween left the highlight
        // partly faded.
        DG.Tweening.DOTweenModuleUI.DOFade (Util.Get ("img_select").Img, 1f, 0f);
        Util.Get ("img_select").SetActive (this.index == index);
    }

}

void EndAnim () {
    DG.Tweening.DOTweenModuleUI.DOFade (Util.Get ("img_select").Img, 0f, 0f);
    // Starts from 0 and runs 9 yoyo loops of 0.2 s, about 1.8 s in total. The odd loop count ends
    // at opacity 1.
    DG.Tweening.DOTweenModuleUI.DOFade (Util.Get ("img_select").Img, 1f, 0.2f).SetLoops (9, DG.Tweening.LoopType.Yoyo);
}

public override void RegisterEvent () {
    EventCenter.AddListener<int, bool> (EventType.AC_LuckySelectAnim, SelectAnim);
}

public override void RemoveEvent () {
    EventCenter.RemoveListener<int, bool> (EventType.AC_LuckySelectAnim, SelectAnim);
}

}

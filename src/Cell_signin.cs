/*
 * A pooled sign-in day slot. It shows as claimed when its index is below ActivityMgr.SigninCount,
 * and otherwise it shows its pending reward count. Init stores the values and draws once. An
 * AC_SigninChange broadcast recomputes the claimed state and redraws, so every slot follows the
 * count without being rebuilt.
 */
using UnityEngine;
using UnityEngine.UI;

[BindPrefabV (Paths.CELL_SIGNIN_PATH)]

public class Cell_signin : PoolBase {
int index;
int count;
bool isOwned;

public void Init (int index, int count) {
    this.index = index;
    this.count = count;
    // The index is zero-based, so with SigninCount 3, slots 0 to 2 are claimed.
    isOwned = index < NormalSingleton<ActivityMgr>.Instance.SigninCount;
    RefreshShow ();
}

void RefreshShow () {
    Util.Get ("img_select").SetActive (isOwned);
    Util.Get ("img_part0").SetActive (isOwned);
    Util.Get ("img_part1").SetActive (!isOwned);
    Util.Get ("img_textbg/text_count").Text.text = isOwned ? "已领取" : string.Format ("手机碎片*{0}", count);
    Util.Get ("text_time").Text.text = GetDay (index);
}

void AC_SigninChange () {
    isOwned = index < NormalSingleton<ActivityMgr>.Instance.SigninCount;
    RefreshShow ();
}

public override void RegisterEvent () {
    EventCenter.AddListener (EventType.AC_SigninChange, AC_SigninChange);
}

public override void RemoveEvent () {
    EventCenter.RemoveListener (EventType.AC_SigninChange, AC_SigninChange);
}

/// <summary>
/// Maps indexes 0 to 6 to labels for the first through seventh day; any other index yields an empty
/// string.
/// </summary>
string GetDay (int index) {
    string day = "";
    switch (index) {
        case 0:
            day = "第一天";
            break;
        case 1:
            day = "第二天";
            break;
        case 2:
            day = "第三天";
            break;
        case 3:
            day = "第四天";
            break;
        case 4:
            day = "第五天";
            break;
        case 5:
            day = "第六天";
            break;
        case 6:
            day = "第七天";
            break;
    }
    return day;
}

}

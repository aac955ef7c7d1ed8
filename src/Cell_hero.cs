/*
 * A pooled hero card that shows a hero's name and icon, plus a mask whose fill shrinks as the
 * owned count rises toward 8. Init reads the hero entry from list_hero and the owned count from
 * OwnedHeroList, indexed by data.index. On a ChangeHero broadcast, the matching card plays a found
 * effect and animates its mask. Any other card whose count is exactly 8 plays a second effect.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[BindPrefabV (Paths.CELL_HERO_PATH)]
public class Cell_hero : PoolBase {
int count;
public DataHero data;

public override void RegisterEvent () {
    EventCenter.AddListener<int> (EventType.ChangeHero, ShowFindAnim);
}

public override void RemoveEvent () {
    EventCenter.RemoveListener<int> (EventType.ChangeHero, ShowFindAnim);
}

public void Init (int index) {
    data = NormalSingleton<ConfigDataMgr>.Instance.list_hero[index];
    int count = NormalSingleton<UserMgr>.Instance.OwnedHeroList[data.index];
    // At 8 or more only the name shows. Below 8 the count is appended, so 3 owned gives the name
    // followed by "3/8".
    Util.Get ("text_name").Text.text = count >= 8 ? data.name : data.name + NormalSingleton<UserMgr>.Instance.OwnedHeroList[data.index] + "/8";
    Util.Get ("img_icon").SetSprite (NormalSingleton<LoadMgr>.Instance.LoadImage (Paths.UI_EVENT_HERO + data.index), false);
    Util.Get ("img_mask").SetSprite (NormalSingleton<LoadMgr>.Instance.LoadImage (Paths.UI_EVENT_HERO + data.index), false);
    // The fill is the missing share. 3 owned gives (8-3)/8 = 0.625, and 8 owned gives 0.
    Util.Get ("img_mask").Img.fillAmount = (8 - count) / 8f;
}

void ShowFindAnim (int index) {
    if (index == data.index) {
        Util.Get ("effect1").SetActive (true);
        Util.Get ("effect1").Trans.GetComponentInChildren<DragonBones.UnityArmatureComponent> ().animation.Play ("newAnimation", 1);
        // Tweens the mask over one second to the fill for the current count, which is read again
        // from OwnedHeroList.
        Util.Get ("img_mask").Img.DOFillAmount ((8 - NormalSingleton<UserMgr>.Instance.OwnedHeroList[data.index]) / 8f, 1f);
        Util.Get ("text_name").Text.text = NormalSingleton<UserMgr>.Instance.OwnedHeroList[data.index] >= 8 ? data.name : data.name + NormalSingleton<UserMgr>.Instance.OwnedHeroList[data.index] + "/8";
    } else {
        // Only a count of exactly 8, not 8 or more, triggers effect2 on the non-matching cards.
        if (NormalSingleton<UserMgr>.Instance.OwnedHeroList[data.index] == 8) {
            Util.Get ("effect2").SetActive (true);
            Util.Get ("effect2").Trans.GetComponentInChildren<DragonBones.UnityArmatureComponent> ().animation.Play ("newAnimation", 1);
        }
    }
}

}

/*
 * Hosts a hero's dragon model on the home screen, together with a speech bubble and a button that
 * opens the hero view. InitDragon hides the bubble, loads the dragon prefab for the hero index
 * under the dragon node, and enables the button only if that node has children. A ShowTalk
 * broadcast whose index matches the parent object's name fades the bubble in with a random line
 * from the hero's talk array. HideTalk is then scheduled to run after 5 seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[BindPrefabV (Paths.CELL_HERO_HOME_PATH)]
public class Cell_hero_home : PoolBase {
DataHero data;
/// <summary>
/// Index of the dragon currently loaded, -1 before the first load. Repeated InitDragon calls with
/// the same index skip the reload.
/// </summary>
int dragonIndex = -1;

public override void InitBtn () {
    Util.Get ("btn_click").AddListener (ClickBtn);
}

public override void Init () {
    Util.Get ("btn_click").SetActive (false);
}

int talkIndex = -1;
public void InitDragon (int index) {
    // A zero-duration fade makes the bubble transparent at once.
    DG.Tweening.DOTweenModuleUI.DOFade (Util.Get ("text_bg").CvG, 0f, 0f);
    int count = Util.Get ("dragon").Trans.childCount;
    data = NormalSingleton<ConfigDataMgr>.Instance.list_hero[index];
    if (dragonIndex != index) {
        // Unity's Destroy takes effect at the end of the frame, so the old children still count in
        // the childCount check that sets the button below.
        for (int i = 0; i < count; i++) {
            Destroy (Util.Get ("dragon").Trans.GetChild (i).gameObject);
        }
        NormalSingleton<LoadMgr>.Instance.LoadPrefab (Paths.HERO_DRAGON_FOLDER + index, Util.Get ("dragon").Trans, Vector3.zero);
        dragonIndex = index;
    }
    Util.Get ("btn_click").SetActive (Util.Get ("dragon").Trans.childCount > 0);
}

void ShowTalk (int index) {
    // The parent object's name must parse as an int, or int.Parse throws.
    if (index == int.Parse (transform.parent.gameObject.name)) {
        DG.Tweening.ShortcutExtensions.DOKill (Util.Get ("text_bg").Trans, false);
        DG.Tweening.DOTweenModuleUI.DOFade (Util.Get ("text_bg").CvG, 1f, 0.3f);
        // The integer Random.Range excludes its upper bound, so talkIndex stays inside the talk
        // array. An empty array makes the lookup below throw.
        talkIndex = Random.Range (0, data.talk.Length);
        Util.Get ("text_bg").Text.text = data.talk[talkIndex];
        Util.Get ("text_bg/img_talk/text").Text.text = data.talk[talkIndex];
        Invoke ("HideTalk", 5);
    }
}

void HideTalk () {
    DG.Tweening.ShortcutExtensions.DOKill (Util.Get ("text_bg").Trans, false);
    DG.Tweening.DOTweenModuleUI.DOFade (Util.Get ("text_bg").CvG, 0, 0.3f);
}

void ClickBtn () {
    NormalSingleton<UIMgr>.Instance.Show (Paths.VIEW_HERO, 0, false, null);
}

public override void RegisterEvent () {
    EventCenter.AddListener<int> (EventType.ShowTalk, ShowTalk);
}

public override void RemoveEvent () {
    EventCenter.RemoveListener<int> (EventType.ShowTalk, ShowTalk);
}

}

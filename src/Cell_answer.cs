/*
 * A pooled answer tile that shows one word with its index. Clicking it marks it used, plays a
 * sound, hides it and passes the index to the owning ViewLevel, and RemoveAnswer shows it again.
 * Broadcast events let tip and guide logic act on a tile by its index, and a JoinPool broadcast
 * returns the tile to the pool.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[BindPrefabV (Paths.CELL_ANSWER_PATH)]
public class Cell_answer : PoolBase {
UnityEngine.UI.Text text_word;
UnityEngine.UI.Text text_index;
public int index;
public string word;
public bool isUsed;
ViewLevel viewLevel;

public override void InitUI () {
    text_word = Util.Get ("text_word").Text;
    text_index = Util.Get ("text_index").Text;
}

public override void InitBtn () {
    Util.Self.AddListener (Click);
}

/// <summary>
/// Uses the text fields cached by InitUI, so InitUI must run first. It also resets isUsed, so a
/// tile reused from the pool can be selected again.
/// </summary>
public void Init (int index, string str, ViewLevel viewLevel) {
    this.index = index;
    isUsed = false;
    word = str;
    text_word.text = word;
    text_index.text = index.ToString ();
    this.viewLevel = viewLevel;
}

/// <summary>
/// isUsed is set before ViewLevel.SelectAnswer runs, so the tile already counts as used during that
/// call.
/// </summary>
void Click () {
    isUsed = true;
    MonoSingleton<AudioMgr>.Instance.PlayAudio ("WordSign", 1, false);
    Hide (1);
    viewLevel.SelectAnswer (index);
}

public void RemoveAnswer () {
    isUsed = false;
    Show (1);
}

public override void RegisterEvent () {
    EventCenter.AddListener (EventType.JoinPool, JoinPool);
    EventCenter.AddListener<int> (EventType.ClickTip, ClickTip);
    EventCenter.AddListener<int> (EventType.CheckGuideInput, CheckGuideInput);
}

public override void RemoveEvent () {
    EventCenter.RemoveListener (EventType.JoinPool, JoinPool);
    EventCenter.RemoveListener<int> (EventType.ClickTip, ClickTip);
    EventCenter.RemoveListener<int> (EventType.CheckGuideInput, CheckGuideInput);
}

/// <summary>
/// Only the tile with the matching index reacts, and only while the GUIDE_ANSWER flag is 0. Setting
/// the flag to 1 afterward makes this prompt show once.
/// </summary>
void CheckGuideInput (int index) {
    if (this.index == index && NormalSingleton<DataMgr>.Instance.Get<int> ("GUIDE_ANSWER") == 0) {
        UMMgr.UMEvent_Guide (1, "ClickIdiom");
        NormalSingleton<UIMgr>.Instance.ShowGuidePoint (transform, ArrowPoint.Left);
        NormalSingleton<UIMgr>.Instance.ShowGuideDesc (new Vector3 (160, 0), string.Format ("点击\"{0}\"字组成成语", word));
        NormalSingleton<DataMgr>.Instance.Set<int> ("GUIDE_ANSWER", 1);
    }
}

/// <summary>
/// The isUsed check stops a tip from clicking a tile that is already taken and hidden.
/// </summary>
void ClickTip (int index) {
    if (this.index == index && !isUsed) {
        Click ();
    }
}

/// <summary>
/// Adapts the parameterless JoinPool broadcast to the base JoinPool overload by passing null.
/// </summary>
void JoinPool () { JoinPool (null); }

}

/*
 * A pooled answer tile for a guessing view that shows a word and its index. Clicks are reported
 * only through a SelectAnswer broadcast that carries both the index and the word, with no
 * reference to a view. It listens for RemoveAnswer to reappear, for ClickTip to click itself and
 * for JoinPool to return to the pool, and each handler filters by the tile's own index.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[BindPrefabV (Paths.CELL_ANSWER_GUESS_PATH)]
public class Cell_answer_guess : PoolBase {
UnityEngine.UI.Text text_word;
UnityEngine.UI.Text text_index;
int index;
string word;

public override void InitUI () {
    text_word = Util.Get ("text_word").Text;
    text_index = Util.Get ("text_index").Text;
}

public override void InitBtn () {
    Util.Self.AddListener (Click);
}

public void Init (int index, string str) {
    this.index = index;
    word = str;
    text_word.text = word;
    text_index.text = index.ToString ();
}

/// <summary>
/// No used flag is kept, so a ClickTip for this index runs the click again even when the tile is
/// already hidden.
/// </summary>
void Click () {
    MonoSingleton<AudioMgr>.Instance.PlayAudio ("WordSign", 1, false);
    Hide (1);
    EventCenter.Broadcast<int, string> (EventType.SelectAnswer, index, word);
}

/// <summary>
/// Only the tile whose index matches reappears; every other listener ignores the broadcast.
/// </summary>
void RemoveAnswer (int index) {
    if (this.index == index) {
        Debug.Log (this.index);
        Show (1);
    }
}

public override void RegisterEvent () {
    EventCenter.AddListener<int> (EventType.RemoveAnswer, RemoveAnswer);
    EventCenter.AddListener (EventType.JoinPool, JoinPool);
    EventCenter.AddListener<int> (EventType.ClickTip, ClickTip);
}

public override void RemoveEvent () {
    EventCenter.RemoveListener<int> (EventType.RemoveAnswer, RemoveAnswer);
    EventCenter.RemoveListener (EventType.JoinPool, JoinPool);
    EventCenter.RemoveListener<int> (EventType.ClickTip, ClickTip);
}

void ClickTip (int index) {
    if (this.index == index) {
        Click ();
    }
}

void JoinPool () { JoinPool (null); }

}

/*
 * Hero-draw view: a confirm spends one FindCount, shakes three cells with prebuilt DOTween
 * sequences and after two seconds opens ViewFindConfirm with the hero at FindList[FindIndex]. The
 * hero comes from that list in order, and ViewFindConfirm.Init advances FindIndex. isShowAnim
 * blocks closing and confirming until ShowConfirm runs, and with no draws left the confirm opens
 * the add-draws view instead.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[BindPrefabV(Paths.VIEW_FIND)]
public class ViewFind : ViewBase
{
    private Text text_count;
    private Transform cell0;
    private Transform cell1;
    private Transform cell2;

    /// <summary>
    /// True from a started draw until ShowConfirm; while set, every button handler returns early.
    /// </summary>
    private bool isShowAnim;
    Sequence s0;
    Sequence s1;
    Sequence s2;

    public override void InitUI()
    {
        Util.Get("node/text_title").Text.text = "点将台";
        Util.Get("node/btn_confirm/text_btn").Text.text = "点将";
        cell0 = Util.Get("node/img_bg/cell0").Trans;
        cell1 = Util.Get("node/img_bg/cell1").Trans;
        cell2 = Util.Get("node/img_bg/cell2").Trans;
        // Built once, paused and kept with SetAutoKill(false) so Restart can replay it on each
        // draw; s0 takes 0.02 s per loop over 50 loops, about 1 s.
        s0 = DOTween.Sequence();
        s0.Append(cell0.DOLocalMoveX(170, 0.005f));
        s0.Append(cell0.DOLocalMoveX(-170, 0.01f));
        s0.Append(cell0.DOLocalMoveX(0, 0.005f));
        s0.SetLoops(50);
        s0.SetAutoKill(false);
        s0.Pause();

        // s1 and s2 move in opposite directions with the same 0.02 s loop, also about 1 s in all.
        s1 = DOTween.Sequence();
        s1.Append(cell1.DOLocalMoveX(185, 0.01f));
        s1.Append(cell1.DOLocalMoveX(-185, 0.01f));
        s1.SetLoops(50);
        s1.SetAutoKill(false);
        s1.Pause();

        s2 = DOTween.Sequence();
        s2.Append(cell2.DOLocalMoveX(-185, 0.01f));
        s2.Append(cell2.DOLocalMoveX(185, 0.01f));
        s2.SetLoops(50);
        s2.SetAutoKill(false);
        s2.Pause();
    }
    public override void InitBtn()
    {
        Util.Get("node/btn_close").AddListener(ClickClose);
        Util.Get("node/btn_confirm").AddListener(ClickConfirm);
        Util.Get("btn_back").AddListener(ClickBack);
    }
    /// <summary>
    /// Redraws the count each time the view is enabled; ChangeFindCount keeps it current while
    /// open.
    /// </summary>
    public override void Enable()
    {
        ShowCount();

        UIMgr.Instance.HideGuide();
    }

    /// <summary>
    /// 关闭
    /// </summary>
    void ClickClose()
    {
        if (isShowAnim)
            return;
        Close();
    }
    void ClickBack()
    {
        if (isShowAnim)
            return;
        Close();
    }
    /// <summary>
    /// 确认点将
    /// </summary>
    void ClickConfirm()
    {
        if (isShowAnim)
            return;

        if (UserMgr.Instance.FindCount > 0)
        {
            isShowAnim = true;
            UserMgr.Instance.FindCount -= 1;
            s0.Restart();
            s1.Restart();
            s2.Restart();
            // Puts the upcoming hero's image on cell0 before the shake, from the same index
            // ShowConfirm reads two seconds later.
            int index = UserMgr.Instance.FindList[UserMgr.Instance.FindIndex];
            Util.Get("node/img_bg/cell0/img").SetSprite(LoadMgr.Instance.LoadImage(Paths.UI_EVENT_HERO + index), false);
            // The 2 s delay outlasts the roughly 1 s shake.
            Invoke("ShowConfirm", 2);
            return;
        }
        UIMgr.Instance.Show(Paths.VIEW_ADDFIND, 0, false, null);
        return;
    }

    void ShowConfirm()
    {
        // FindIndex is still unchanged here; it moves on only in ViewFindConfirm.Init, run from
        // the callback after the view is shown.
        int randomIndex = UserMgr.Instance.FindList[UserMgr.Instance.FindIndex];
        UIMgr.Instance.Show(Paths.VIEW_FIND_CONFIRM, 0, false, () =>
        {
            Debug.Log(ConfigDataMgr.Instance.list_hero[randomIndex].name + randomIndex);
            UIMgr.Instance.ViewParent.GetComponentInChildren<ViewFindConfirm>().Init(ConfigDataMgr.Instance.list_hero[randomIndex]);
        });
        isShowAnim = false;
    }

    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.ChangeFindCount, ShowCount);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.ChangeFindCount, ShowCount);
    }

    void ShowCount()
    {
        Util.Get("node/text_count").Text.text = string.Format("剩余点将次数：{0}", UserMgr.Instance.FindCount);
    }
}

/*
 * Reveal screen for a drawn hero: Init(DataHero) records the hero in UserMgr, makes it current and
 * replays a prebuilt reveal sequence. The base Init builds that sequence, so it must run before
 * Init(DataHero) calls seq.Restart. Closing opens the hero view.
 */
using UnityEngine;
using DG.Tweening;

[BindPrefabV(Paths.VIEW_FIND_CONFIRM)]
public class ViewFindConfirm : ViewBase
{

    DataHero dataHero;
    Sequence seq;

    public override void InitUI()
    {
        Util.Get("node/btn_confirm/text_btn").Text.text = "领取";
    }

    public override void InitBtn()
    {
        Util.Get("node/btn_confirm").AddListener(ClickClose);
    }

    public override void Init()
    {
        InitAnim();
    }

    public void Init(DataHero dataHero)
    {
        this.dataHero = dataHero;
        Util.Get("node/text_name").Text.text = dataHero.name;
        // Moves FindIndex on so ViewFind's next draw reads the next FindList entry.
        UserMgr.Instance.FindIndex++;
        UserMgr.Instance.SetHeroList(dataHero.index);
        UserMgr.Instance.CurHeroIndex = dataHero.index;
        seq.Restart();
    }

    void InitAnim()
    {
        seq = DOTween.Sequence();
        // The first step hides the content and effect, so each Restart begins from a blank screen.
        seq.AppendCallback(() =>
        {
            Util.Get("node").Trans.GetComponent<CanvasGroup>().alpha = 0;
            Util.Get("effect").SetActive(false);
        });
        // A zero-length scale snaps the light to nothing before the 0.5 s bounce in.
        seq.Append(Util.Get("img_light").Trans.DOScale(Vector3.zero, 0f));
        seq.Append(Util.Get("img_light").Trans.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce));
        seq.AppendCallback(() =>
        {
            Util.Get("effect").SetActive(true);
            Util.Get("effect").Trans.GetComponentInChildren<DragonBones.UnityArmatureComponent>().animation.Play("newAnimation",1);
            AudioMgr.Instance.PlayAudio("ItemGet", 1, false);
        });
        // The effect plays for 0.3 s, then the content fades in over 0.3 s and the effect is
        // hidden, about 1.1 s in all.
        seq.AppendInterval(0.3f);
        seq.Append(Util.Get("node").Trans.GetComponent<CanvasGroup>().DOFade(1, 0.3f));
        seq.AppendCallback(() =>
        {
            Util.Get("effect").SetActive(false);
        });
        seq.SetAutoKill(false);
        seq.Pause();
    }

    void ClickClose()
    {
        Close();
        UIMgr.Instance.Show(Paths.VIEW_HERO, 0, false, null);
    }
}

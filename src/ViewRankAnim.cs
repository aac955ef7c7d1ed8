using DG.Tweening;
using DragonBones;
using UnityEngine;

/// <summary>
/// Clears isCanClose on every Enable, so a close scheduled during an earlier showing cannot close
/// this one before its own sequence sets the flag again.
/// </summary>
[BindPrefabV(Paths.VIEW_RANK_ANIM)]
public class ViewRankAnim : ViewBase
{
    UnityEngine.Transform node;
    UnityEngine.Transform node_effect1;
    UnityEngine.Transform node_effect2;
    public override void InitUI()
    {
        node = Util.Get("node").Trans;
        node_effect1 = Util.Get("node_effect1").Trans;
        node_effect2 = Util.Get("node_effect2").Trans;
    }
    public override void InitBtn()
    {

    }

    bool isCanClose = false;
    public override void Enable()
    {
        isCanClose = false;
        node_effect1.gameObject.SetActive(false);
        node_effect2.gameObject.SetActive(false);
        node.transform.localScale = Vector3.zero;
        DataEvent dataEvent = NormalSingleton<UserMgr>.Instance.GetRank();
        for (int i = 0,i_max = node.childCount; i < i_max; i++)
        {
            GameObject.Destroy(node.GetChild(0).gameObject);
        }
        // The rank's index picks the model prefab, which sits 120 units below the node's origin.
        NormalSingleton<LoadMgr>.Instance.LoadPrefab(Paths.PLAYER_DRAGON_FOLDER + dataEvent.index, node, new Vector3(0, -120));
        


        Anim();
    }

    public void Anim()
    {
        MonoSingleton<AudioMgr>.Instance.PlayAudio("XiuWeiPromote", 1, false);
        // Kills any scale tween left on the node before the new sequence scales it from zero.
        node.DOKill();
        Sequence sequence = DOTween.Sequence();
        sequence.AppendCallback(() => {
            node_effect1.gameObject.SetActive(true);
        });
        // Effect 1 plays alone for one second. Effect 2 and the 0.2 s scale-in follow, and the
        // view closes 0.5 s after that.
        sequence.AppendInterval(1f);
        sequence.AppendCallback(()=> {
            node_effect1.gameObject.SetActive(false);
            node_effect2.gameObject.SetActive(true);
            node_effect2.GetComponentInChildren<UnityArmatureComponent>().animation.Play("newAnimation", 1);
        } );
        sequence.Append(node.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack));
        sequence.AppendCallback(() =>
        {
            isCanClose = true;
            Invoke("ClickClose", 0.5f);

        });
    }

    void ClickClose()
    {
        if(isCanClose)
        Close();
    }
}

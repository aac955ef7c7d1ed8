/*
 * Pooled coin that passes its target to BezierDrawLine and spins its Image child, resetting
 * rotation so a reused coin starts level.
 */
using DG.Tweening;
using UnityEngine;

[BindPrefabV(Paths.NODE_COIN_ANIM_PATH)]
public class NodeCoinAnim : PoolBase
{
    public void Show(Transform target)
    {
        gameObject.transform.GetComponent<BezierDrawLine>().Init(target);

        transform.Find("Image").DOKill();
        transform.Find("Image").localRotation = Quaternion.Euler(0, 0, 0);
        // Two incremental -180 degree loops make one full turn in 0.5 s, then GoldBoom plays.
        transform.Find("Image").DOLocalRotate(new Vector3(0, 0, -180), 0.25f).SetLoops(2, LoopType.Incremental).OnComplete(() =>
        {
            MonoSingleton<AudioMgr>.Instance.PlayAudio("GoldBoom", 1, false);
        });

    }
}

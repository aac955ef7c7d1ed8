/*
 * Pooled coin that flies linearly to a transform's world position while shrinking to 0.3 scale,
 * both over 0.4 s, then rejoins the pool under its current parent and runs the optional callback.
 */
using DG.Tweening;
using UnityEngine;

[BindPrefabV(Paths.NODE_COIN_ANIM_END_PATH)]
public class NodeCoinAnimEnd : PoolBase
{
    public void MoveTo(Transform trans, CallBack callBack = null)
    {
        transform.DOKill();
        transform.localScale = Vector3.one;
        var seq = DOTween.Sequence();
        seq.Append(gameObject.transform.DOMove(trans.position, 0.4f).SetEase(Ease.Linear));
        // Insert at time 0 runs the shrink alongside the move rather than after it.
        seq.Insert(0, gameObject.transform.DOScale(new Vector3(0.3f, 0.3f), 0.4f).SetEase(Ease.Linear));
        seq.AppendCallback(() =>
        {
            PoolMgr.Instance.JoinPool(this.gameObject, this.transform.parent);
            if (callBack != null)
            {
                callBack();
            }
        });
    }
}

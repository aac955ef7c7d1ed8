using DG.Tweening;
using UnityEngine;

[BindPrefabV(Paths.NODE_RED_ANIM_PATH)]
public class NodeRedAnim : PoolBase
{
    /// <summary>
    /// Pops in at the local origin, pulses, then flies to target's world position while shrinking.
    /// It hides and resets itself before calling callBack, which may be null.
    /// </summary>
    public void Play(Transform target, CallBack callBack = null)
    {
        Sequence sequence = DOTween.Sequence();
        transform.DOKill();
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);
        transform.localScale = Vector3.zero;
        sequence.Append(transform.DOScale(Vector3.one, 0.3f));
        sequence.Insert(0, transform.DOLocalMove(Vector3.zero, 0.3f));
        sequence.AppendInterval(0.1f);
        sequence.Append(transform.DOScale(new Vector3(1.2f, 1.2f), 0.2f).SetLoops(2, LoopType.Yoyo));
        sequence.Append(transform.DOMove(target.transform.position, 0.5f));
        // Starts at 0.8 s, when the 0.3 s pop-in, 0.1 s pause and two 0.2 s yoyo loops end, so the
        // shrink runs alongside the 0.5 s move.
        sequence.Insert(0.8f, transform.DOScale(new Vector3(0.2f, 0.2f), 0.5f));
        sequence.AppendCallback(() =>
        {
            gameObject.SetActive(false);
            transform.localScale = Vector3.zero;
            if (callBack != null) callBack();
        });
    }
}

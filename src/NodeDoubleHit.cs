/*
 * Pops up the icon for a hit count with a 0.3 second overshoot scale-in and hides it 2 seconds
 * later; each call restarts both the tween and the hide timer.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class NodeDoubleHit : UIUtilBase
{
    public Sprite[] array_sp;
    public Image img_icon;

    public void Show(int count)
    {
        if(count<1)
        {
            return;
        }
        // A count of 1 picks array_sp[0], so count must not exceed the array length.
        img_icon.overrideSprite = array_sp[count-1];
        img_icon.gameObject.SetActive(true);
        img_icon.transform.localScale = Vector3.zero;
        CancelInvoke();
        img_icon.transform.DOKill();
        img_icon.transform.DOScale(new Vector3(1f, 1f), 0.3f).SetEase(Ease.OutBack);
        Invoke("Hide", 2f);
    }

    void Hide()
    {
        img_icon.gameObject.SetActive(false);
    }
}

/*
 * Base for pooled UI pieces. Subclasses override the virtual hooks for data, UI, buttons and
 * events, and listeners are removed when the object is destroyed. Show runs Enable before
 * activating, can pop the object in, and makes it the last sibling so it draws above the others.
 * Hide can shrink it out first. JoinPool resets scale, activation and tweens before giving the
 * object to PoolMgr, so the next user gets it at scale one with no tweens running.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PoolBase : UIUtilBase, IPool
{
    //数据初始化
    public virtual void Init()
    {
    }

    /// <summary>
    /// 激活时
    /// </summary>
    public virtual void Enable()
    {
    }

    //UI初始化
    public virtual void InitUI()
    {
    }

    //按钮初始化
    public virtual void InitBtn()
    {
    }

    /// <summary>
    /// 显示
    /// </summary>
    public virtual void Show(int animType = 0)
    {
        Enable();
        switch (animType)
        {
            case 1:
                transform.localScale = Vector3.zero;
                transform.DOKill();
                // SetUpdate(true) runs the pop on unscaled time, so it still plays while
                // Time.timeScale is 0.
                transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).SetUpdate(true);
                break;
        }
        this.transform.SetAsLastSibling();
        this.gameObject.SetActive(true);
    }

    //关闭界面时
    public virtual void Hide(int animType = 0)
    {
        switch (animType)
        {
            case 0:
                this.gameObject.SetActive(false);
                break;

            case 1:
                transform.localScale = Vector3.one;
                transform.DOKill();
                // The object deactivates only when the shrink completes; other animType values
                // deactivate it at once.
                transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
                {
                    this.gameObject.SetActive(false);
                });
                break;

            default:
                gameObject.SetActive(false);
                break;
        }
    }

    //注册事件
    public virtual void RegisterEvent()
    {
    }

    //移除事件
    public virtual void RemoveEvent()
    {
    }

    private void OnDestroy()
    {
        RemoveEvent();
    }

    public void JoinPool(Transform parent = null)
    {
        transform.localScale = Vector3.one;
        gameObject.SetActive(true);
        DOTween.Kill(transform);
        PoolMgr.Instance.JoinPool(this.gameObject, parent);
    }
}

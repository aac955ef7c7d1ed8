/*
 * Abstract base for views, with virtual hooks for data, UI, buttons, start and events, and
 * listeners removed when the object is destroyed. Show plays one of two open animations, makes the
 * view the last sibling, activates it and only then calls Enable. Close plays the Close sound and
 * asks UIMgr to go back. DestroySelf destroys the object, which runs RemoveEvent through
 * OnDestroy.
 */
using DG.Tweening;
using System;
using UnityEngine;

public abstract class ViewBase : UIUtilBase, IView
{
    //数据初始化
    public virtual void Init()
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

    public virtual void Enable()
    {
    }

    public virtual void StartV()
    {
    }

    /// <summary>
    /// 显示
    /// </summary>
    public virtual void Show(int animType = 0)
    {
        switch (animType)
        {
            case 1:
                transform.localScale = Vector3.zero;
                transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).SetUpdate(true);

                break;

            case 2:
                // Style 2 sets the root Image alpha to 0 at once, fades it to 0.8 over 0.3 s, and
                // pops the child named node if there is one.
                transform.GetComponent<UnityEngine.UI.Image>().DOFade(0, 0);
                transform.GetComponent<UnityEngine.UI.Image>().DOFade(0.8f, 0.3f);
                if (transform.Find("node"))
                {
                    transform.Find("node").transform.localScale = Vector3.zero;
                    transform.Find("node").DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).SetUpdate(true);
                }
                break;

            case 0:
                break;
        }
        this.transform.SetAsLastSibling();
        this.gameObject.SetActive(true);
        Enable();
    }

    //关闭界面时
    public virtual void Hide()
    {
        this.gameObject.SetActive(false);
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

    protected void Close()
    {
        MonoSingleton<AudioMgr>.Instance.PlayAudio("Close", 1, false);
        UIMgr.Instance.Back();
    }

    public void DestroySelf()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }
}

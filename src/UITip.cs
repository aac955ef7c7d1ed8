/*
 * Shows a tip by writing the same text and font size into two Text components and moving to
 * startPos. It then either replays a prebuilt fade sequence or shows the tip at full alpha and
 * clears it 1.8 s later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class UITip : MonoBehaviour
{
    public Text text_par;
    public Text text_show;

    Sequence seq;

    private void Awake()
    {
        InitAnim();
    }

    /// <summary>
    /// UITip使用简易接口，相对消耗资源情况较为可观，请谨慎使用
    /// </summary>
    /// <param name="desc">描述信息</param>
    /// <param name="fontsize">描述字体大小</param>
    /// <param name="startPos">开始动画前的位置</param> 
    public void ShowTip(string desc, int fontsize = 40, float delayTime = 0, Vector3 startPos = new Vector3(), bool showAnim = true)
    {
        text_par.fontSize = text_show.fontSize = fontsize;
        text_par.text = text_show.text = desc;

        transform.localPosition = startPos;

        if (showAnim)
        {
            Anim();
        }
        else
        {
            NoAnim();
        }
    }

    //无序列帧动画方式播放提示，手动播放
    private void Anim()
    {
        seq.Restart(true, -1);
    }

    private void NoAnim()
    {
        GetComponent<CanvasGroup>().alpha = 1;
        // Hide only sets the CanvasGroup alpha to 0; unlike the sequence, it leaves the object
        // active.
        Invoke("Hide", 1.8f);
    }

    private void InitAnim()
    {
        seq = DOTween.Sequence();
        seq.Append(GetComponent<CanvasGroup>().DOFade(1, 0.3f));
        // The fade-out starts 1.5 s into the sequence, and the object is deactivated afterwards.
        seq.Insert(1.5f, GetComponent<CanvasGroup>().DOFade(0, 0.3f));
        seq.AppendCallback(() =>
        {
            gameObject.SetActive(false);
        });
        // Must stay alive until OnDestroy so Restart can replay it.
        seq.SetAutoKill(false);
        seq.Pause();
        // Runs on unscaled time, so the tip still fades while Time.timeScale is 0.
        seq.SetUpdate(true);
    }

    //隐藏自己
    private void Hide()
    {
        GetComponent<CanvasGroup>().alpha = 0;
    }

    private void OnDestroy()
    {
        seq.Kill();
    }
}

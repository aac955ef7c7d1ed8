/*
 * A clickable "fly" node drifts around its parent: Update counts time and every cd seconds tweens
 * the node toward a new random point picked by GetTargetPos. ShowFly reveals it with an energy or
 * a coin icon, chosen by the parity of index, and schedules Hide. Hide, which ClickFly also calls,
 * increments index, so the parity can differ on the next showing. A click opens the fly view with
 * the current index, hides the guide, then hides the node.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NodeFly : UIUtilBase
{
    private Transform fly;
    private Vector3 target = Vector3.zero;

    private float cd = 5;
    /// <summary>
    /// timer starts equal to cd, so the first Update already triggers a move instead of waiting cd
    /// seconds.
    /// </summary>
    private float timer = 5;
    private int index = 0;

    private void Start()
    {
        Util.Get("fly").AddListener(ClickFly);
        fly = Util.Get("fly").Trans;
    }

    private void Update()
    {
        timer += Time.deltaTime;
        if (timer >= cd)
        {
            timer = 0;
            MoveToNextPos();
        }
    }

    private void MoveToNextPos()
    {
        target = GetTargetPos();

        // Killing the running tween first stops two moves from fighting; the new tween lasts cd,
        // the same as the interval between moves.
        fly.DOKill();
        fly.DOLocalMove(target, cd).SetEase(Ease.OutSine);
    }

    Vector3 GetTargetPos()
    {
        Vector3 posNew = new Vector3(Random.Range(-300, 300), Random.Range(-100, 100));

        // Retries until the point is at least 150 away in x and 50 in y from the previous target;
        // integer Random.Range excludes its max, so x magnitudes here are 150..299 with a random
        // sign.
        while (Mathf.Abs(posNew.x - target.x) < 150 || Mathf.Abs(posNew.y - target.y) < 50)
        {
            int x = 0;
            int y = 0;
            if (target.x < -150 || target.x > 150)
            {
                x = Random.Range(-100, 100);
            }
            else
            {
                x = Random.Range(150, 300) * ((Random.Range(0, 2) == 0) ? -1 : 1);
            }
            if (target.y < -50 || target.y > 50)
            {
                y = Random.Range(-50, 50);
            }
            else
            {
                y = Random.Range(50, 100) * ((Random.Range(0, 2) == 0) ? -1 : 1);
            }
            posNew = new Vector3(x, y);
        }

        return posNew;
    }

    public void ShowFly()
    {
        Util.Get("fly").SetActive(true);
        if (NormalSingleton<UserMgr>.Instance.Energy > 18)
        {
            index = 1;
        }
        Util.Get("fly/img_energy").SetActive(index % 2 == 0);
        Util.Get("fly/img_coin").SetActive(index % 2 == 1);
        // With cd = 5 the node hides itself after 50 s unless a click hides it first; Hide's
        // CancelInvoke drops the pending call.
        Invoke("Hide", cd * 10);
    }

    private void Hide()
    {
        CancelInvoke();
        index++;
        Util.Get("fly").SetActive(false);
    }


    private void ClickFly()
    {
        NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_FLY, 0, false, () =>
         {
             NormalSingleton<UIMgr>.Instance.ViewParent.GetComponentInChildren<ViewFly>().Init(index);
         });
        NormalSingleton<UIMgr>.Instance.HideGuide();
        Hide();
    }
}

/*
 * Every 6 seconds a tip banner shows a generated user name with a cash-out message (90% of the
 * time) or a phone-exchange message. Awake builds one paused, reusable DOTween sequence that shows
 * the banner, slides its text from y -55 up to 0 over 1.5 s, holds it for 2 s and hides it.
 * ShowRandomTip sets the text, then restarts that sequence, and OnDestroy kills it.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NodeRandomTip : MonoBehaviour
{
    private Sequence sequence;
    void Awake()
    {
        sequence = DOTween.Sequence();
        transform.Find("bg").gameObject.SetActive(false);
        sequence.AppendCallback(() => {
            transform.Find("bg").gameObject.SetActive(true);
            transform.Find("bg/node").localPosition = new Vector3(0, -55);
        });
        sequence.Append(transform.Find("bg/node").DOLocalMoveY(0, 1.5f).SetEase(Ease.Linear));
        sequence.AppendInterval(2);
        sequence.AppendCallback(() => {
            transform.Find("bg").gameObject.SetActive(false);
        });
        // Without auto-kill the sequence survives until OnDestroy, so Restart can replay it every
        // 6 s. Each run takes 1.5 + 2 = 3.5 s, so runs never overlap.
        sequence.SetAutoKill(false);
        sequence.Pause();
        InvokeRepeating("ShowRandomTip", 6, 6);
    }

    void ShowRandomTip()
    {
        List<int> listTixian = new List<int> { 150, 200, 300,500 };
        // Random.Range(0, 100) yields 0..99, so 90 of the 100 values give dice 0.
        var dice = Random.Range(0, 100)<90 ? 0 : 1;
        if (dice == 0)
        {
            // The amount shown is listTixian[0], i.e. 150.
            transform.Find("bg/node/desc").GetComponent<Text>().text =
                string.Format("用户<color=#50ccbc>{0}</color>{1}<color=#f24736>{2}</color>元成功", Tool.GetChineseName(), GameConst.RED_tixian, listTixian[0]);
        }
        else
        {
            transform.Find("bg/node/desc").GetComponent<Text>().text =
                string.Format("用户<color=#50ccbc>{0}</color>兑换了<color=#f24736>华为手机</color>",Tool.GetChineseName());
        }

        sequence.Restart();
    }

    void OnDestroy()
    {
        sequence.Kill();
    }
}

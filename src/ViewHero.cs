/*
 * The hero list fills its scroll content in Init with one pooled NodeHeroArray per hero type,
 * stacked downward. It records each group's top offset in listNodePosY. On enable, MoveToHero runs
 * 0.02 s later, jumps the content to the current hero's row via GetPosY, and broadcasts ChangeHero
 * when the index is non-zero. Closing resets CurHeroIndex to 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[BindPrefabV(Paths.VIEW_HERO)]
public class ViewHero : ViewBase
{
    private List<Cell_hero> listCell = new List<Cell_hero>();
    private List<int> listNodePosY = new List<int>();
    private Transform content;

    public override void InitUI()
    {
        Util.Get("node/text_title").Text.text = "贤才";
        content = Util.Get("node/Scroll View/Viewport/Content").Trans;
    }

    public override void InitBtn()
    {
        Util.Get("node/btn_close").AddListener(ClickClose);
    }

    public override void Init()
    {
        InitCell();
    }

    private void InitCell()
    {
        float totalPosY = 0;
        for (int i = 0; i < NormalSingleton<ConfigDataMgr>.Instance.list_hero_type.Count; i++)
        {
            var _node = NormalSingleton<PoolMgr>.Instance.OutPool(Paths.NODE_HERO_ARRAY, content);
            _node.GetComponent<NodeHeroArray>().Init(i);
            _node.transform.localPosition = new Vector3(0, -totalPosY);
            // The list index equals the hero type, which GetPosY uses to find a group's offset.
            listNodePosY.Add((int)totalPosY);
            totalPosY += _node.GetComponent<RectTransform>().sizeDelta.y;
        }
        // Content width is fixed at 600 and its height is the sum of all group heights, so the
        // scroll range covers every group.
        content.GetComponent<RectTransform>().sizeDelta = new Vector2(600, totalPosY);
        UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(content.GetComponent<RectTransform>());
    }

    public override void Enable()
    {
        Invoke("MoveToHero", 0.02f);
    }


    private void MoveToHero()
    {
        Debug.Log("当前选中英雄index:" + NormalSingleton<UserMgr>.Instance.CurHeroIndex);
        int posY = GetPosY();
        Debug.Log(posY);
        content.DOKill();
        // A duration of 0 makes the content jump without animation.
        content.DOLocalMoveY(posY,0);
        if (NormalSingleton<UserMgr>.Instance.CurHeroIndex != 0)
        {
            EventCenter.Broadcast(EventType.ChangeHero, NormalSingleton<UserMgr>.Instance.CurHeroIndex);
        }
    }

    private int GetPosY()
    {
        DataHero dataHero = NormalSingleton<ConfigDataMgr>.Instance.list_hero[NormalSingleton<UserMgr>.Instance.CurHeroIndex];
        int j = NormalSingleton<ConfigDataMgr>.Instance.dic_heroArray[dataHero.type].IndexOf(dataHero);
        // j is the hero's position within its type's list, with three per row at 315 each, plus
        // 100 once j reaches 3. For example, j = 4 is row 1, giving 315 + 100 = 415, and j = 2
        // gives 0.
        int posY2 = j > 2 ? ((315 * (j / 3)) + 100) : 315 * (j / 3);
        return listNodePosY[dataHero.type] + posY2;
    }

    private void ClickClose()
    {
        // Resetting to 0 means the next opening scrolls for index 0 and skips the ChangeHero
        // broadcast.
        NormalSingleton<UserMgr>.Instance.CurHeroIndex = 0;
        Close();
    }
}

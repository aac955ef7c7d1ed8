using System.Collections.Generic;
using UnityEngine;

public class UIMgr : NormalSingleton<UIMgr>
{
    private Transform _viewParent;
    private Dictionary<string, ViewBase> dic_view = new Dictionary<string, ViewBase>();
    /// <summary>
    /// Views in the order they were last shown, so Back hides the newest one still visible.
    /// </summary>
    private List<ViewBase> list_show = new List<ViewBase>();
    /// <summary>
    /// The shown views that a view's isCloseOther hid, so its Back brings them again.
    /// </summary>
    private Dictionary<ViewBase, List<ViewBase>> dic_closed = new Dictionary<ViewBase, List<ViewBase>>();

    public Transform ViewParent
    {
        get
        {
            if (_viewParent == null)
            {
                _viewParent = NormalSingleton<LoadMgr>.Instance.LoadPrefab(Paths.VIEW_PARENT).transform;
            }
            return _viewParent;
        }
    }

    /// <summary>
    /// The first show loads the prefab under ViewParent and adds its bound view. callBack runs
    /// after the view is shown.
    /// </summary>
    public void Show(string path, int animType = 0, bool isCloseOther = false, CallBack callBack = null)
    {
        if (!dic_view.ContainsKey(path))
        {
            var view = NormalSingleton<LoadMgr>.Instance.LoadPrefab(path, ViewParent).AddComponent(BindUtil.GetViewType(path)) as ViewBase;
            view.InitUI();
            view.InitBtn();
            view.RegisterEvent();
            view.Init();
            dic_view.Add(path, view);
        }
        var closed = new List<ViewBase>();
        if (isCloseOther)
        {
            foreach (var view in dic_view.Values)
            {
                if (view == dic_view[path]) continue;
                if (view.gameObject.activeSelf) closed.Add(view);
                view.Hide();
            }
        }
        dic_closed[dic_view[path]] = closed;
        list_show.Remove(dic_view[path]);
        list_show.Add(dic_view[path]);
        dic_view[path].Show(animType);
        if (callBack != null) callBack();
    }

    public void Back()
    {
        for (int i = list_show.Count - 1; i >= 0; i--)
        {
            if (list_show[i].gameObject.activeSelf)
            {
                list_show[i].Hide();
                dic_closed[list_show[i]].ForEach(view => view.gameObject.SetActive(true));
                return;
            }
        }
    }

    /// <summary>
    /// Destroys the view, if it was made; its next Show makes it afresh.
    /// </summary>
    public void DestroyView(string path)
    {
        if (!dic_view.ContainsKey(path)) return;
        list_show.Remove(dic_view[path]);
        dic_view[path].DestroySelf();
        dic_view.Remove(path);
    }

    public void ShowTip(string desc, int fontsize = 40, float delayTime = 0, Vector3 startPos = default(Vector3), bool showAnim = true)
    {
        var tip = ViewParent.Find("UITip");
        tip.gameObject.SetActive(true);
        tip.SetAsLastSibling();
        tip.GetComponent<UITip>().ShowTip(desc, fontsize, delayTime, startPos, showAnim);
    }

    public void HideGuide()
    {
        ViewParent.Find("GuideMgr").GetComponent<GuideMgr>().HideGuide();
    }

    public void ShowGuidePoint(Transform target, ArrowPoint point)
    {
        ViewParent.Find("GuideMgr").SetAsLastSibling();
        ViewParent.Find("GuideMgr").GetComponent<GuideMgr>().ShowPoint(target, point);
    }

    public void ShowGuideDesc(Vector3 pos, string desc)
    {
        ViewParent.Find("GuideMgr").GetComponent<GuideMgr>().ShowDesc(pos, desc);
    }
}

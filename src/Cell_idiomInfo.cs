/*
 * Pooled list cell that shows one idiom string. When tapped, it opens the idiom view and, once
 * that view is shown, passes it the idiom stored by the latest Init call.
 */
using UnityEngine;
using UnityEngine.UI;

[BindPrefabV(Paths.CELL_IDIOM_INFO_PATH)]
public class Cell_idiomInfo : PoolBase
{
    string idiom = "";


    public override void InitUI()
    {
        base.InitUI();
    }

    public override void InitBtn()
    {
        Util.Self.AddListener(Click);
    }

    public void Init(string name)
    {
        idiom = name;
        Util.Get("text_idiom").Text.text = name;
    }

    void Click()
    {
        NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_IDIOM, 0,false, () =>
         {
             NormalSingleton<UIMgr>.Instance.ViewParent.GetComponentInChildren<ViewIdiom>().Init(idiom,false);
         });
    }
}

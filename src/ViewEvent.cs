/*
 * Standalone view version of the level-up prompt. Init picks an icon and builds the tip from a
 * DataEvent. Confirm closes the view, clears native ads and shows home, while close only closes.
 * Unlike the embedded NodeEvent panel, it keeps no first-open flag and sends no analytics.
 */
using UnityEngine;

/// <summary>
/// 游戏主界面-过关任务
/// </summary>
[BindPrefabV(Paths.VIEW_EVENT)]
public class ViewEvent : ViewBase
{
    #region 初始化

    UIUtilData text_tip;
    UIUtilData img_icon;
    public override void InitUI()
    {
        Util.Get("node/text_title").Text.text = "恭喜升级";
        text_tip = Util.Get("node/text_tip");
        img_icon = Util.Get("node/img_icon");
    }
    #endregion

    #region 按钮点击事件
    public override void InitBtn()
    {
        Util.Get("node/btn_confirm").AddListener(ClickConfirm);
        Util.Get("node/btn_close").AddListener(ClickClose);
    }
    #endregion

    #region 逻辑刷新
    public void Init(DataEvent data)
    {
        LoadImg(data);
        text_tip.Text.text = string.Format("返回首页可以{0}", NormalSingleton<ConfigDataMgr>.Instance.GetEventTypeName(data.type));
    }

    void LoadImg(DataEvent data)
    {

        // Types 0 and 1 load an image named by a prefix plus data.index, scaled to 0.75 or 0.6;
        // any other type gets one shared image at scale 1.
        if (data.type == 0)
        {
            img_icon.SetSprite(NormalSingleton<LoadMgr>.Instance.LoadImage(Paths.UI_EVENT_PLAYER + data.index));
            img_icon.Trans.localScale = new Vector3(0.75f, 0.75f);
        }
        else if (data.type == 1)
        {
            img_icon.SetSprite(NormalSingleton<LoadMgr>.Instance.LoadImage(Paths.UI_EVENT_HOUSE + data.index));
            img_icon.Trans.localScale = new Vector3(0.6f, 0.6f);
        }
        else
        {
            img_icon.SetSprite(NormalSingleton<LoadMgr>.Instance.LoadImage(Paths.UI_EVENT_FIND));
            img_icon.Trans.localScale = new Vector3(1f, 1f);
        }
    }
    #endregion

    #region 按钮点击

    void ClickConfirm()
    {
        // Close runs first; the native ad is then cleared before home is shown.
        Close();
        AdMgr.CleanNative();
        NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_HOME);

    }

    void ClickClose()
    {
        Close();
    }
    #endregion

}

/*
 * Level-up prompt panel that sits inside another view. Awake caches the tip and icon and wires the
 * two buttons, Init fills them from a DataEvent, and both buttons hide the panel. A persisted flag
 * records whether this is the first Init ever, and only then do the buttons send analytics events,
 * with confirm also persisting a second flag. Confirm also clears native ads and returns to the
 * home view.
 */
using __AD__;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 即将升级 人员提示
/// </summary>
public class NodeEvent : UIUtilBase
{
    UIUtilData text_tip;
    UIUtilData img_icon;

    void Awake()
    {
        text_tip = Util.Get("node/text_tip");
        img_icon = Util.Get("node/img_icon");
        Util.Get("node/btn_confirm").AddListener(ClickConfirm);
        Util.Get("node/btn_close").AddListener(ClickClose);

        Util.Get("node/text_title").Text.text = "恭喜升级";
    }

    bool isFirstOpenNodeEvent;
    public void Init(DataEvent data)
    {
        // The read comes before the write on the next line, so only the first Init sees 0; every
        // later Init that reads the same key gets false.
        isFirstOpenNodeEvent = NormalSingleton<DataMgr>.Instance.Get<int>("isFristOpenNodeEvent") == 0;
        NormalSingleton<DataMgr>.Instance.Set<int>("isFristOpenNodeEvent", 1);
        LoadImg(data);
        text_tip.Text.text = string.Format("返回首页可以{0}", NormalSingleton<ConfigDataMgr>.Instance.GetEventTypeName(data.type));
    }

    void LoadImg(DataEvent data)
    {
        // Types 0 and 1 build the image path from a prefix plus data.index, each with its own
        // scale; every other type shares one image at scale 1.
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
    void ClickConfirm()
    {
        if (isFirstOpenNodeEvent)
        {
            UMMgr.UMEvent1("promote_click");
            NormalSingleton<DataMgr>.Instance.Set<int>("isFirstEventBackk", 1);
        }

        gameObject.SetActive(false);
        AdMgr.CleanNative();
        NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_HOME);
        
    }

    void ClickClose()
    {
        if (isFirstOpenNodeEvent)
        {
            UMMgr.UMEvent1("promote_close");
        }
        gameObject.SetActive(false);
    }
}

/// <summary>
/// 断案答错 界面
/// </summary>
[BindPrefabV(Paths.VIEW_DUANAN_FALSE)]
public class ViewDuananFalse : ViewBase
{
    private CallBack continuePlay;
    private CallBack giveUp;

    public override void InitBtn()
    {
        Util.Get("node/btn_ad").AddListener(ClickAd);
        Util.Get("node/btn_giveup").AddListener(ClickGiveUp);
    }

    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Ad_DuananContinue, AdContinue);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ad_DuananContinue, AdContinue);
    }

    /// <summary>
    /// Shows the right idiom of the failed question and its meaning.
    /// </summary>
    public void Init(DataDuanan data, CallBack continuePlay, CallBack giveUp)
    {
        this.continuePlay = continuePlay;
        this.giveUp = giveUp;
        Util.Get("node/text_idiom").Text.text = data.Idiom;
        Util.Get("node/text_desc").Text.text = data.Expl;
    }

    private void ClickAd()
    {
        // The revive itself comes from the Ad_DuananContinue event, not from this call.
        AdMgr.ShowRewardAd(AdKey.Ad_DuananContinue);
    }

    /// <summary>
    /// Closes first, so a view the callback opens is not the one Close hides.
    /// </summary>
    private void AdContinue()
    {
        Close();
        var viewLevel = UIMgr.Instance.ViewParent.GetComponentInChildren<ViewLevelDuanan>();
        viewLevel.AdContinuePlay();
        viewLevel.StartTimer();
        continuePlay();
    }

    private void ClickGiveUp()
    {
        Close();
        giveUp();
    }
}

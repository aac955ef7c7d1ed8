/// <summary>
/// 断案奖励说明 界面
/// </summary>
[BindPrefabV(Paths.VIEW_DUANAN_REWARD_INFO)]
public class ViewDuananRewardInfo : ViewBase
{
    /// <summary>
    /// Wires the view's only button; the view holds no data and has no Init.
    /// </summary>
    public override void InitBtn()
    {
        Util.Get("node/btn_close").AddListener(ClickClose);
    }

    private void ClickClose()
    {
        Close();
    }
}

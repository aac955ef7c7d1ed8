/// <summary>
/// 断案奖励说明 界面
/// </summary>
[BindPrefabV("Prefab/View/Normal/ViewDuananRewardInfo")]
public class ViewDuananRewardInfo : ViewBase
{
    public override void InitBtn()
    {
        Util.Get("node/btn_close").AddListener(ClickClose);
    }

    private void ClickClose()
    {
        Close();
    }
}
